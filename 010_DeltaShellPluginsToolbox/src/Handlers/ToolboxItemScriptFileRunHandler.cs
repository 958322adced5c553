/*
 * Runs a toolbox script file through the application's script runner. It reads the file's text at
 * the moment of activation and does not use the item's Script property.
 */
using System.Drawing;
using DelftTools.Shell.Core;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Properties;

namespace DeltaShell.Plugins.Toolbox.Handlers
{
    public class ToolboxItemScriptFileRunHandler : ToolboxItemHandlerBase<ToolboxItemScriptFile>
    {
        public override string Name
        {
            get { return Resources.ToolboxItemScriptFileRunHandler_Name_Run_file; }
        }

        public override Image Image
        {
            get { return Resources.script_arrow; }
        }

        protected override bool OnActivate(ToolboxItemScriptFile toolboxItem)
        {
            // The whole file is read on every run, so edits on disk take effect without any change
            // to LastModified.
            Application.ScriptRunner.RunScript(System.IO.File.ReadAllText(toolboxItem.Path));
            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptFile toolboxItem)
        {
            // Only ScriptRunner is checked for null here, so Application itself must already be
            // assigned.
            return !string.IsNullOrEmpty(toolboxItem.Path) && System.IO.File.Exists(toolboxItem.Path) && Application.ScriptRunner != null;
        }

        public IApplication Application { get; set; }
    }
}
