/*
 * Plugin entry point that builds the application-wide static Toolbox on activation and clears it
 * on deactivation. Activation chooses a scripting directory, passes the builder the data item and
 * model infos of every loaded plugin, and registers that directory with the script runner.
 * ChangeScriptingFolder replaces the scripting entries in the existing Toolbox and saves the
 * choice. It relies on Toolbox being set, so it must run after Activate.
 */
using System;
using System.IO;
using System.Linq;
using DelftTools.Shell.Core;
using Mono.Addins;

namespace DeltaShell.Plugins.Toolbox
{
    [Extension(typeof(IPlugin))]
    public class ToolboxApplicationPlugin : ApplicationPlugin
    {
        public override string Name
        {
            get { return "Toolbox"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.ToolboxApplicationPlugin_DisplayName_Delta_Shell_Toolbox_Plugin; }
        }

        public override string Description
        {
            get { return Properties.Resources.ToolboxApplicationPlugin_Description; }
        }

        public override string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override string FileFormatVersion
        {
            get { return "1.1.0.0"; }
        }

        /// <summary>
        /// The toolbox item of the application
        /// </summary>
        public static Entities.Toolbox Toolbox { get; private set; }

        public override void Activate()
        {
            base.Activate();

            // An empty or unset CustomScriptingFolder falls back to a Scripts folder next to the
            // plugin assembly, for example <assemblyDir>\Scripts.
            string scriptingDirectory = string.IsNullOrEmpty(Properties.Settings.Default.CustomScriptingFolder) ? Path.Combine(Path.GetDirectoryName(typeof(ToolboxApplicationPlugin).Assembly.Location), "Scripts") : Properties.Settings.Default.CustomScriptingFolder;
            // An info that has an AdditionalOwnerCheck is kept only if that check returns true
            // when passed a null owner.
            var toolboxBuilder = new ToolboxBuilder
                                     {
                                         DataItemInfos = Application.Plugins.SelectMany(p => p.GetDataItemInfos().Where(di => di.AdditionalOwnerCheck == null || di.AdditionalOwnerCheck(null))),
                                         ModelInfos = Application.Plugins.SelectMany(p => p.GetModelInfos().Where(m => m.AdditionalOwnerCheck == null || m.AdditionalOwnerCheck(null))),
                                         ScriptingDirectory = scriptingDirectory
                                     };

            Toolbox = toolboxBuilder.Build();

            // Adds the chosen directory to the script runner's search paths alongside the scripts
            // listed in the toolbox.
            Application.ScriptRunner.AddAdditionalSearchPath(scriptingDirectory);
        }

        public static void ChangeScriptingFolder(string newFolder)
        {
            // remove currently existing scripts
            var oldScriptingFolders = Toolbox.Items.OfType<Entities.ToolboxItemScriptingFolder>().ToList();
            // The scripting folders are copied into a list first, so removing them does not change
            // the sequence being looped over. Every top-level scripting folder is removed, not
            // just the one for the previous path.
            foreach (var oldScriptingFolder in oldScriptingFolders)
            {
                Toolbox.Items.Remove(oldScriptingFolder);
            }

            //create new ones
            var scriptingItems = ToolboxBuilder.CreateScriptItems(Directory.CreateDirectory(newFolder));
            // Directory.CreateDirectory creates the folder when it does not exist, so a new path
            // still produces a scripting folder item, which is empty in that case.
            Toolbox.Items.Add(ToolboxBuilder.CreateToolboxItemScriptingFolder(newFolder, scriptingItems));
            Toolbox.ScriptingRootDirectory = newFolder;

            // save new value for custom script folder
            Properties.Settings.Default.CustomScriptingFolder = newFolder;
            // Save stores the user-scoped setting, so the next Activate starts from this folder
            // instead of the default.
            Properties.Settings.Default.Save();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // Once this is null, ChangeScriptingFolder can only be used again after another
            // Activate.
            Toolbox = null;
        }
    }
}
