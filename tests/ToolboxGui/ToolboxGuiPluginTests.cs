/*
 * These tests drive the toolbox GUI plugin through its tree view with a real shown main window.
 * The constructor builds a temporary scripts folder containing a package "sub", whose helper.py
 * defines compute on its third line, and a main.py. It then points the setting at that folder,
 * adds the toolbox application plugin and the GUI plugin, runs the application and the GUI, and
 * shows the window. Tests find items by disk path, trigger context-menu entries by their text,
 * answer modal dialogs from a timer armed before the click, and check results on disk or in the
 * active scripting view.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DelftTools.Controls;
using DelftTools.Controls.Swf;
using DelftTools.Shell.Core;
using DelftTools.Shell.Gui;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using DeltaShell.Plugins.Toolbox;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui;
using DeltaShell.Plugins.Toolbox.Gui.Commands;
using DeltaShell.Plugins.Toolbox.Gui.Views;
using DeltaShell.Plugins.Toolbox.Properties;
using Xunit;
using TreeNode = DelftTools.Controls.Swf.TreeViewControls.TreeNode;

namespace Tests.ToolboxGui
{
    [Collection("Toolbox")]
    public class ToolboxGuiPluginTests : IDisposable
    {
        /// <summary>
        /// A different prefix from the non-GUI tests keeps the two fixtures' folders apart even if
        /// names were generated alike.
        /// </summary>
        private readonly string scripts = Path.Combine(Path.GetTempPath(), "toolbox-gui-" + Guid.NewGuid().ToString("N"));
        private readonly HostApplication application = new HostApplication();
        private readonly HostGui gui;
        private readonly ToolboxGuiPlugin plugin = new ToolboxGuiPlugin();

        public ToolboxGuiPluginTests()
        {
            Directory.CreateDirectory(Path.Combine(scripts, "sub"));
            File.WriteAllText(Path.Combine(scripts, "sub", "__init__.py"), "");
            File.WriteAllText(Path.Combine(scripts, "sub", "helper.py"), "value = 42\n\ndef compute(x):\n    return x * value\n");
            File.WriteAllText(Path.Combine(scripts, "main.py"), "x = 1\n");
            Settings.Default.CustomScriptingFolder = scripts;
            application.AddPlugin(new ToolboxApplicationPlugin());
            gui = new HostGui(application);
            gui.AddPlugin(plugin);
            application.Run();
            gui.Run();
            gui.MainWindow.Show();
        }

        public void Dispose()
        {
            // The tree view and main window are disposed before the folder is deleted.
            plugin.ToolboxTreeView.Dispose();
            gui.MainWindow.Dispose();
            Settings.Default.CustomScriptingFolder = "";
            Directory.Delete(scripts, true);
        }

        private ToolboxItem Item(string path)
        {
            var toolbox = ToolboxApplicationPlugin.Toolbox;
            // A file lookup is tried first, then a folder lookup. The cast gives both operands of
            // ?? a common type so the folder result can be returned in its place.
            return (ToolboxItem)toolbox.FindScriptFileFor(path) ?? toolbox.FindScriptingFolderFor(path);
        }

        private TreeNode Node(object tag)
        {
            return (TreeNode)plugin.ToolboxTreeView.TreeView.GetNodeByTag(tag, false);
        }

        private ToolStripItem[] Menu(ToolboxItem item)
        {
            // The node's presenter builds the context menu for the item. The cast to the Swf
            // adapter exposes the underlying ContextMenuStrip, whose items carry the texts the
            // tests search for.
            var menu = (MenuItemContextMenuStripAdapter)Node(item).Presenter.GetContextMenu(Node(item), item);
            return menu.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray();
        }

        private void Click(ToolboxItem item, string text)
        {
            var menuItem = Menu(item).Single(i => i.Text == text);
            // The entry's text is passed as the assertion message, so a disabled entry fails with
            // a message naming it before any click happens.
            Assert.True(menuItem.Enabled, text);
            menuItem.PerformClick();
        }

        private ScriptingView Editor
        {
            get { return (ScriptingView)gui.DocumentViews.ActiveView; }
        }

        /// <summary>
        /// This must be called before the click that opens a modal dialog, because ShowDialog
        /// blocks the test thread. A WinForms timer ticks on the message loop that the modal dialog
        /// keeps pumping. The callback finds the first visible form of type T, stops the timer so
        /// it answers only once, and hands the form to the callback.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    answer(form);
                }
            };
            timer.Start();
        }

        private static void Type(Form form, string text)
        {
            // Assumes the dialog has exactly one TextBox, then submits through its AcceptButton as
            // pressing Enter would.
            form.Controls.OfType<TextBox>().Single().Text = text;
            ((Button)form.AcceptButton).PerformClick();
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++)
            {
                // DoEvents lets queued UI work run between checks. The loop makes at most 300
                // rounds of 50 ms, about 15 seconds.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        private static int CaretLine(ScriptingView view)
        {
            var editor = view.Controls.OfType<TextBox>().Single();
            // Counts the newlines before the caret and adds one for a 1-based line number. With
            // the caret at "def compute", the text before it is "value = 42\n\n", giving 2 + 1 =
            // 3.
            return editor.Text.Substring(0, editor.SelectionStart).Count(c => c == '\n') + 1;
        }

        [Fact]
        public void EditScriptOpensOneEditorForTheFile()
        {
            var main = Item(Path.Combine(scripts, "main.py"));
            Click(main, "Edit script");
            // Clicking twice must reuse the open view rather than add a second one.
            Click(main, "Edit script");

            Assert.Single(gui.DocumentViews);
            Assert.Equal("main", Editor.Text);
            Assert.Equal(Path.Combine(scripts, "main.py"), Editor.Path);
            Assert.Equal("x = 1\n", ((Script)Editor.Data).Code);
        }

        [Fact]
        public void HandlersAreOfferedPerItemKindAndImportsNeedAnEditor()
        {
            var helper = Item(Path.Combine(scripts, "sub", "helper.py"));
            // The empty text is the separator between the file actions and Rename/Delete.
            Assert.Equal(new[] { "Edit script", "Run file", "Insert code", "Add as import...", "Add as import (using alias)...", "Open location with windows explorer", "", "Rename", "Delete" },
                Menu(helper).Select(i => i.Text));
            Assert.Contains("Add new script...", Menu(Item(Path.Combine(scripts, "sub"))).Select(i => i.Text));
            // Insert code stays disabled while no editor is open.
            Assert.False(Menu(helper).Single(i => i.Text == "Insert code").Enabled);
            // The first top-level item is a category root, and no handler offers it any menu
            // entries.
            Assert.Empty(Menu(ToolboxApplicationPlugin.Toolbox.Items[0]));
        }

        [Fact]
        public void InsertCodeAndImportsGoIntoTheActiveEditor()
        {
            var helper = Item(Path.Combine(scripts, "sub", "helper.py"));
            // main.py is opened first so that the inserts and imports target its editor.
            Click(Item(Path.Combine(scripts, "main.py")), "Edit script");

            Click(helper, "Insert code");
            Click(helper, "Add as import...");
            // The answer is armed before the alias click that opens the dialog. Typing "h"
            // produces "import sub.helper as h".
            Answer<InputTextDialog>(dialog => Type(dialog, "h"));
            Click(helper, "Add as import (using alias)...");
            Click(Item(Path.Combine(scripts, "sub")), "Add as import...");

            var code = ((Script)Editor.Data).Code;
            Assert.Contains("def compute(x):", code);
            // The plain import is expected to end with the platform newline.
            Assert.Contains("from sub.helper import *" + Environment.NewLine, code);
            Assert.Contains("import sub.helper as h", code);
            Assert.Contains("from sub import *", code);
        }

        [Fact]
        public void NewScriptAndNewPackageFolderAreMadeOnDisk()
        {
            var sub = Item(Path.Combine(scripts, "sub"));
            // Each answer is armed right before its click. "made" is expected to create made.py
            // and open it, and "package" a folder seeded with __init__.py.
            Answer<InputTextDialog>(dialog => Type(dialog, "made"));
            Click(sub, "Add new script...");
            Answer<InputTextDialog>(dialog => Type(dialog, "package"));
            Click(sub, "Add new folder...");

            Assert.True(File.Exists(Path.Combine(scripts, "sub", "made.py")));
            Assert.Equal("made", Editor.Text);
            Assert.Contains(((ToolboxItemFolder)sub).Items, i => i.Name == "made");
            Assert.True(File.Exists(Path.Combine(scripts, "sub", "package", "__init__.py")));
        }

        [Fact]
        public void OpenLocationStartsTheFileManagerOnTheFolder()
        {
            var bin = Path.Combine(scripts, "bin");
            Directory.CreateDirectory(bin);
            // A fake xdg-open in a private bin folder writes its first argument to opened.txt.
            // chmod makes it executable, and prepending the folder to PATH with the Unix ":"
            // separator makes it be found first.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + Path.Combine(scripts, "opened.txt") + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Click(Item(Path.Combine(scripts, "sub", "helper.py")), "Open location with windows explorer");
                WaitFor(() => File.Exists(Path.Combine(scripts, "opened.txt")));
            }
            finally
            {
                // PATH is restored even when the click or the wait fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The short sleep gives the script time to finish writing after the file appears. Trim
            // drops the newline that echo adds. The expected argument is the folder that contains
            // helper.py, not the file itself.
            Thread.Sleep(100);
            Assert.Equal(Path.Combine(scripts, "sub"), File.ReadAllText(Path.Combine(scripts, "opened.txt")).Trim());
        }

        [Fact]
        public void DoubleClickOnAScriptMemberOpensTheEditorAtItsLine()
        {
            var helper = Item(Path.Combine(scripts, "sub", "helper.py"));
            // Expanding sub creates the child nodes. Helper's node is expected to have exactly one
            // member child, compute.
            Node(Item(Path.Combine(scripts, "sub"))).Expand();
            var member = Node(helper).Nodes.Cast<TreeNode>().Single();
            Assert.Equal("compute", member.Text);

            plugin.ToolboxTreeView.TreeView.SelectedNode = member;
            var treeView = (Control)plugin.ToolboxTreeView.TreeView;
            // OnDoubleClick is protected on Control, so reflection raises the event without a real
            // mouse gesture. The selected node decides what opens.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(treeView, new object[] { EventArgs.Empty });

            Assert.Equal(Path.Combine(scripts, "sub", "helper.py"), Editor.Path);
            Assert.Equal(3, CaretLine(Editor));
        }

        [Fact]
        public void FindInFolderSelectsTheScriptAndOpensItAtTheMember()
        {
            // The dialog answer types "comp", picks the first result and accepts. The test expects
            // that result to be helper.py's compute.
            Answer<SearchToolboxDialog>(dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = "comp";
                var results = dialog.Controls.OfType<ListBox>().Single();
                results.SelectedIndex = 0;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Click(Item(scripts), "Find in folder");

            var helper = Item(Path.Combine(scripts, "sub", "helper.py"));
            Assert.Same(helper, plugin.ToolboxTreeView.TreeView.SelectedNode.Tag);
            Assert.Same(helper, gui.Selection);
            Assert.Equal(3, CaretLine(Editor));
        }

        [Fact]
        public void RenameAndDeleteWorkOnDiskAndCloseTheEditor()
        {
            var main = Item(Path.Combine(scripts, "main.py"));
            var presenter = Node(main).Presenter;
            // A name containing a slash must be refused.
            Assert.False(presenter.CanRenameNodeTo(Node(main), "bad/name"));
            // The new name is given without an extension, and the file is expected to keep .py.
            presenter.OnNodeRenamed(main, "renamed");
            Assert.True(File.Exists(Path.Combine(scripts, "renamed.py")));

            var renamed = Path.Combine(scripts, "renamed.py");
            // The palette needs time to pick up the renamed file before it can be looked up.
            WaitFor(() => ToolboxApplicationPlugin.Toolbox.FindScriptFileFor(renamed) != null);
            Click(Item(renamed), "Edit script");
            plugin.ToolboxTreeView.TreeView.SelectedNode = Node(Item(renamed));
            Click(Item(renamed), "Delete");

            Assert.False(File.Exists(renamed));
            // Deleting the file is expected to close its editor, which may happen asynchronously,
            // hence the poll.
            WaitFor(() => !gui.DocumentViews.Any());
        }

        [Fact]
        public void ChangingTheScriptingFolderMovesTheSearchPath()
        {
            var other = Path.Combine(scripts, "sub");
            // uses.py imports helper without the package prefix, which only works if "sub" itself
            // is on the search path.
            File.WriteAllText(Path.Combine(other, "uses.py"),
                "import helper\nwith open(r'" + Path.Combine(scripts, "out.txt") + "', 'w') as f:\n    f.write(str(helper.value))\n");
            try
            {
                plugin.ToolboxTreeView.SetToolboxScriptingFolder(other);
                Click(Item(Path.Combine(other, "uses.py")), "Run file");
            }
            finally
            {
                // The finally block resets and saves the setting so the persisted value does not
                // outlive the temporary folder.
                Settings.Default.CustomScriptingFolder = "";
                Settings.Default.Save();
            }
            Assert.Equal("42", File.ReadAllText(Path.Combine(scripts, "out.txt")));
            // The scripts root is expected to be the toolbox node's last child, now named "sub".
            Assert.Equal("sub", ((TreeNode)plugin.ToolboxTreeView.TreeView.GetNodeByTag(ToolboxApplicationPlugin.Toolbox, false)).Nodes.Cast<TreeNode>().Last().Text);
        }

        [Fact]
        public void ShowToolboxCommandTogglesTheWindowAndSelectionShowsProperties()
        {
            var command = new ShowToolboxCommand { Gui = gui };
            // The toolbox window starts shown, so the command reports Checked. Each Execute
            // toggles it.
            Assert.True(command.Checked);
            command.Execute();
            Assert.False(gui.ToolWindowViews.Contains(plugin.ToolboxTreeView));
            command.Execute();
            Assert.True(command.Checked);

            var main = Item(Path.Combine(scripts, "main.py"));
            plugin.ToolboxTreeView.TreeView.SelectedNode = Node(main);
            Assert.Same(main, gui.Selection);
            var properties = new ToolboxItemProperties { Data = main };
            // TypeDescriptor reads the property grid metadata: Name must be in the "General"
            // category and show the item's name without the extension.
            var name = TypeDescriptor.GetProperties(properties)["Name"];
            Assert.Equal("General", name.Category);
            Assert.Equal("main", name.GetValue(properties));
        }
    }
}
