/*
 * Context action that opens a toolbox script file for editing in a scripting document view.
 * OnActivate first looks for an open document view already bound to the same Script object and, if
 * it finds one, just activates it. Otherwise it asks the view resolver for a ScriptingView, labels
 * it with the script name and file path, gives it an icon with the toolbox overlay and adds it to
 * the document views.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using DelftTools.Controls;
using DelftTools.Shell.Gui;
using DelftTools.Utils.Drawing;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;
using Resources = DeltaShell.Plugins.Toolbox.Gui.Properties.Resources;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptFileEditHandler : ToolboxItemHandlerBase<ToolboxItemScriptFile>
    {
        public override string Name
        {
            get
            {
                return Resources.ToolboxItem_Name_Edit_script;
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.script__pencil;
            }
        }

        protected override bool OnActivate(ToolboxItemScriptFile toolboxItem)
        {
            return OpenViewForScript(toolboxItem.Script, toolboxItem.Path);
        }

        private bool OpenViewForScript(Script script, string path)
        {
            //check if view is already open if so select it and do nothing else
            var dataView = Gui.DocumentViews.FirstOrDefault(v => v.Data == script);
            if (dataView != null)
            {
                Gui.DocumentViews.ActiveView = dataView;
                return true;
            }

            var scriptView = Gui.DocumentViewsResolver.CreateViewForData(script, vi => vi.ViewType == typeof (ScriptingView)) as IScriptingView;

            // Returns false when the resolver produces no view, or a view that does not implement
            // IScriptingView.
            if (scriptView == null)
            {
                return false;
            }
            scriptView.Text = script.Name;
            scriptView.Path = path;
            scriptView.Image = Properties.Resources.script.AddOverlayImage(Properties.Resources.toolbox, 6, 6, 10, 10);

            Gui.DocumentViews.Add(scriptView);
            Gui.DocumentViews.SetTooltip(scriptView, path);

            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptFile toolboxItem)
        {
            // Gui is checked here but not in OnActivate, which relies on this check having passed.
            return !string.IsNullOrEmpty(toolboxItem.Path) && File.Exists(toolboxItem.Path) && Gui != null;
        }

        public IGui Gui { get; set; }
    }
}
