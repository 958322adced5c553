/*
 * These tests drive the toolbox application plugin against a temporary scripts folder and a stub
 * plugin that offers model and data item infos. The constructor builds the folder tree, points the
 * CustomScriptingFolder setting at it and registers both plugins, but each test calls host.Run
 * itself so it can change the setting first. Dispose deactivates the plugin, clears the setting
 * and deletes the folder. The palette is read through the static ToolboxApplicationPlugin.Toolbox,
 * so state is shared between test instances, and the "Toolbox" collection keeps xUnit from running
 * these tests in parallel with the GUI tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DelftTools.Shell.Core;
using DelftTools.Utils.Collections;
using DeltaShell.Plugins.Toolbox;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Handlers;
using DeltaShell.Plugins.Toolbox.Properties;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace Tests.Toolbox
{
    [Collection("Toolbox")]
    public class ToolboxApplicationPluginTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
        /// folder and cannot collide with leftovers from another run.
        /// </summary>
        private readonly string scripts = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));
        private readonly HostApplication host = new HostApplication();
        private readonly ToolboxApplicationPlugin plugin = new ToolboxApplicationPlugin();
        private readonly InfoPlugin infoPlugin = new InfoPlugin();

        public ToolboxApplicationPluginTests()
        {
            Directory.CreateDirectory(Path.Combine(scripts, "sub", "nested"));
            // The empty __init__.py files make the folders Python packages, so "import sub.helper"
            // in run.py resolves. The palette assertions expect these files not to be listed.
            File.WriteAllText(Path.Combine(scripts, "__init__.py"), "");
            File.WriteAllText(Path.Combine(scripts, "sub", "__init__.py"), "");
            File.WriteAllText(Path.Combine(scripts, "sub", "helper.py"), "value = 6 * 7\n");
            // run.py writes 6 * 7 = 42 to out.txt. The absolute path is embedded as a raw string
            // literal, so backslashes in a Windows path are not read as escapes.
            File.WriteAllText(Path.Combine(scripts, "run.py"),
                "import sub.helper\nwith open(r'" + Path.Combine(scripts, "out.txt") + "', 'w') as f:\n    f.write(str(sub.helper.value))\n");
            // The setting is assigned before any test calls host.Run, so activation sees this
            // folder. The empty-setting test overwrites it before running.
            Settings.Default.CustomScriptingFolder = scripts;
            host.AddPlugin(infoPlugin);
            host.AddPlugin(plugin);
        }

        public void Dispose()
        {
            plugin.Deactivate();
            Settings.Default.CustomScriptingFolder = "";
            // The recursive delete also removes files that tests create, such as out.txt and
            // bad.py.
            Directory.Delete(scripts, true);
        }

        /// <summary>
        /// Single throws when no folder or more than one folder has the name, so a missing or
        /// duplicated entry fails the test instead of yielding null.
        /// </summary>
        private static ToolboxItemFolder Folder(IEnumerable<ToolboxItem> items, string name)
        {
            return items.OfType<ToolboxItemFolder>().Single(f => f.Name == name);
        }

        /// <summary>
        /// The names keep the palette's order, so the Equal assertions check ordering as well as
        /// content.
        /// </summary>
        private static string[] Names(ToolboxItemFolder folder)
        {
            return folder.Items.Select(i => i.Name).ToArray();
        }

        [Fact]
        public void ActivationBuildsThePaletteFromPluginsAndScriptsFolder()
        {
            host.Run();

            var items = ToolboxApplicationPlugin.Toolbox.Items;
            // Path.GetFileName of a directory path with no trailing separator returns its last
            // segment, so the scripts root is named after the temp folder.
            Assert.Equal(new[] { "Models", "Items", Path.GetFileName(scripts) }, items.Select(i => i.Name));
            // Only Flow is expected under Hydro. The Hidden model, whose AdditionalOwnerCheck
            // rejects a null owner, must be left out.
            Assert.Equal(new[] { "Flow" }, Names(Folder(Folder(items, "Models").Items, "Hydro")));
            Assert.Equal(new[] { "Grid" }, Names(Folder(Folder(items, "Items").Items, "Spatial")));
            var root = Folder(items, Path.GetFileName(scripts));
            // Folders are expected before files ("sub" before "run", "nested" before "helper"),
            // with the .py extension dropped and __init__.py omitted.
            Assert.Equal(new[] { "sub", "run" }, Names(root));
            Assert.Equal(new[] { "nested", "helper" }, Names(Folder(root.Items, "sub")));
        }

        [Fact]
        public void EmptySettingUsesTheScriptsFolderBesideTheAssembly()
        {
            Settings.Default.CustomScriptingFolder = "";
            host.Run();

            // With an empty setting, the root is expected to be a "Scripts" folder beside the
            // plugin assembly, and that folder must exist after activation.
            var expected = Path.Combine(Path.GetDirectoryName(typeof(ToolboxApplicationPlugin).Assembly.Location), "Scripts");
            Assert.Equal(expected, ToolboxApplicationPlugin.Toolbox.ScriptingRootDirectory);
            Assert.True(Directory.Exists(expected));
        }

        [Fact]
        public void RunFileRunsTheScriptWithTheScriptingFolderOnTheSearchPath()
        {
            host.Run();
            var script = ToolboxApplicationPlugin.Toolbox.FindScriptFileFor(Path.Combine(scripts, "run.py"));

            Assert.True(new ToolboxItemScriptFileRunHandler { Application = host }.Activate(script));
            // Reading "42" proves that sub.helper was imported, which can only happen if the
            // scripting folder was on the search path.
            Assert.Equal("42", File.ReadAllText(Path.Combine(scripts, "out.txt")));
        }

        [Fact]
        public void RunHandlerRefusesAMissingFileAndLogsAScriptError()
        {
            host.Run();
            var handler = new ToolboxItemScriptFileRunHandler { Application = host };
            // CanActivate is expected to reject a script item whose file does not exist.
            Assert.False(handler.CanActivate(ToolboxBuilder.CreateToolboxItemScriptFile(Path.Combine(scripts, "missing.py"))));

            // The MemoryAppender keeps log events in memory. A script that raises still makes
            // Activate return true, and the exception message is expected to appear in the log.
            var log = new MemoryAppender();
            BasicConfigurator.Configure(log);
            File.WriteAllText(Path.Combine(scripts, "bad.py"), "raise ValueError('bad input')\n");
            Assert.True(handler.Activate(ToolboxBuilder.CreateToolboxItemScriptFile(Path.Combine(scripts, "bad.py"))));
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage.Contains("bad input"));
        }

        [Fact]
        public void AddNewModelAndItemLandInTheProjectRootFolder()
        {
            host.Run();
            var items = ToolboxApplicationPlugin.Toolbox.Items;
            var model = Folder(Folder(items, "Models").Items, "Hydro").Items.Single();
            var data = Folder(Folder(items, "Items").Items, "Spatial").Items.Single();

            Assert.True(new ToolboxItemModelInfoHandler { Application = host }.Activate(model));
            Assert.True(new ToolboxItemDataItemInfoHandler { Application = host }.Activate(data));
            // The stub factories return plain strings, which makes it easy to check that both
            // created objects land in the project root folder in call order.
            Assert.Equal(new object[] { "Flow model", "Grid data" }, host.Project.RootFolder.Items);
        }

        [Fact]
        public void SynchronizerKeepsTheToolboxInStepWithTheDisk()
        {
            host.Run();
            var toolbox = ToolboxApplicationPlugin.Toolbox;
            var changes = new List<NotifyCollectionChangeAction>();
            toolbox.CollectionChanged += (s, e) => changes.Add(e.Action);
            var sub = Folder(Folder(toolbox.Items, Path.GetFileName(scripts)).Items, "sub");
            var created = Path.Combine(scripts, "sub", "created.py");

            // File-system events arrive asynchronously, so each change below is followed by a
            // WaitFor poll. The using block disposes the synchronizer before the assertions on
            // recorded actions.
            using (new ToolboxFileSystemSynchronizer(toolbox))
            {
                File.WriteAllText(created, "x = 1\n");
                WaitFor(() => Names(sub).Contains("created"));
                var item = toolbox.FindScriptFileFor(created);
                var stamp = item.LastModified;
                // Moving the write time one minute ahead makes LastModified differ even when the
                // previous write happened in the same clock tick.
                File.SetLastWriteTime(created, DateTime.Now.AddMinutes(1));
                WaitFor(() => item.LastModified != stamp);
                File.Move(created, Path.Combine(scripts, "sub", "renamed.py"));
                WaitFor(() => Names(sub).Contains("renamed") && !Names(sub).Contains("created"));
                File.Delete(Path.Combine(scripts, "sub", "renamed.py"));
                WaitFor(() => !Names(sub).Contains("renamed"));
                Directory.Move(Path.Combine(scripts, "sub", "nested"), Path.Combine(scripts, "sub", "moved"));
                WaitFor(() => Names(sub).Contains("moved") && !Names(sub).Contains("nested"));
            }
            // Only the presence of at least one Add and one Remove is checked, not their number or
            // order.
            Assert.Contains(NotifyCollectionChangeAction.Add, changes);
            Assert.Contains(NotifyCollectionChangeAction.Remove, changes);
        }

        [Fact]
        public void ChangeScriptingFolderRebuildsTheScriptsAndSavesTheSetting()
        {
            host.Run();
            var other = Path.Combine(scripts, "sub");
            try
            {
                ToolboxApplicationPlugin.ChangeScriptingFolder(other);

                var toolbox = ToolboxApplicationPlugin.Toolbox;
                Assert.Equal(new[] { "Models", "Items", "sub" }, toolbox.Items.Select(i => i.Name));
                Assert.Equal(other, toolbox.ScriptingRootDirectory);
                // Reload rereads the persisted value, so this assertion shows the setting was
                // saved and not only held in memory.
                Settings.Default.Reload();
                Assert.Equal(other, Settings.Default.CustomScriptingFolder);
            }
            finally
            {
                // The setting is cleared and saved so the persisted value does not keep pointing
                // at a folder that Dispose deletes.
                Settings.Default.CustomScriptingFolder = "";
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Polls up to 300 times at 100 ms, about 30 seconds in all. The condition is then checked
        /// once more, so a timeout fails with the final state.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        private class InfoPlugin : ApplicationPlugin
        {
            public override string Name => "Infos";
            public override string DisplayName => "Infos";
            public override string Description => "Offers a model and a data item";
            public override string Version => "1.0";

            public override IEnumerable<ModelInfo> GetModelInfos()
            {
                yield return new ModelInfo { Name = "Flow", Category = "Hydro", CreateModel = owner => "Flow model" };
                // The owner check returns false for a null owner; the palette test expects this
                // entry to be hidden.
                yield return new ModelInfo { Name = "Hidden", Category = "Hydro", CreateModel = owner => "Hidden model", AdditionalOwnerCheck = owner => owner != null };
            }

            public override IEnumerable<DataItemInfo> GetDataItemInfos()
            {
                yield return new DataItemInfo { Name = "Grid", Category = "Spatial", CreateData = owner => "Grid data" };
            }
        }
    }
}
