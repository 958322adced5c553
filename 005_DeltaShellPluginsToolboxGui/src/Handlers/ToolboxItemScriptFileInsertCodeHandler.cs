/*
 * Context action that pastes the full text of a toolbox script file into the active scripting
 * view. It is offered only when the file exists, a GUI is set and the active document is an
 * IScriptingView that is not read-only.
 */
using System.Drawing;
using System.IO;
using DelftTools.Shell.Gui;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptFileInsertCodeHandler : ToolboxItemHandlerBase<ToolboxItemScriptFile>
    {
        public override string Name
        {
            get
            {
                return Resources.ToolboxItem_Name_Insert_code;
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.script_php;
            }
        }

        protected override bool OnActivate(ToolboxItemScriptFile toolboxItem)
        {
            // Returns false if the active document is not a scripting view at the moment of
            // activation.
            var scriptView = Gui.DocumentViews.ActiveView as IScriptingView;
            if (scriptView == null)
            {
                return false;
            }

            // The file is read on each activation, so the inserted code matches the file's
            // contents on disk at that moment.
            scriptView.AddText(File.ReadAllText(toolboxItem.Path), -1);

            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptFile toolboxItem)
        {
            return !string.IsNullOrEmpty(toolboxItem.Path) && File.Exists(toolboxItem.Path) && Gui != null
                   && Gui.DocumentViews.ActiveView is IScriptingView && !((IScriptingView)Gui.DocumentViews.ActiveView).ReadOnly;
        }

        public IGui Gui { get; set; }
    }
}
