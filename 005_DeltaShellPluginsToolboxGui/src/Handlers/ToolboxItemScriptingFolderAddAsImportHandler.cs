/*
 * Context action on a toolbox scripting folder that writes an import statement for the folder into
 * the active, writable scripting view, treating the folder as a package. The folder's path under
 * the toolbox scripting root becomes a dotted name. OnActivate inserts either a plain import or,
 * when UseAlias is set, an aliased import after prompting for the alias.
 */
using System;
using System.Drawing;
using System.IO;
using DelftTools.Controls.Swf;
using DelftTools.Shell.Gui;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptingFolderAddAsImportHandler : ToolboxItemHandlerBase<ToolboxItemScriptingFolder>
    {
        public override string Name
        {
            get
            {
                return string.Format(Resources.ToolboxItem_Name_Add_as_import_0_, (UseAlias ? Resources.ToolboxItem_Name___using_alias_ : ""));
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.script_block;
            }
        }

        public bool UseAlias { get; set; }

        protected override bool OnActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            var scriptView = Gui.DocumentViews.ActiveView as IScriptingView;
            if (scriptView == null)
            {
                return false;
            }

            // Unlike the script-file variant, no extension is stripped. With backslash as
            // separator, root C:\root and folder C:\root\pkg\sub give \pkg\sub, then .pkg.sub,
            // then pkg.sub. A folder equal to the root yields an empty name.
            var name = toolboxItem.Path.Replace(Toolbox.ScriptingRootDirectory, "")
                .Replace(Path.DirectorySeparatorChar, '.')
                .TrimStart('.');
            if (UseAlias)
            {
                var aliasDialog = new InputTextDialog { Text = Resources.ToolboxItem_OnActivate_Enter_alias_for_import };

                // Cancelling the alias prompt inserts nothing and reports the action as not
                // performed.
                if (aliasDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }

                //Add text to text editor
                scriptView.AddText(String.Format(
                    Resources.ToolboxItem_OnActivate_import__0__as__1__2_,
                    name,
                    aliasDialog.EnteredText,
                    Environment.NewLine), -1);
            }
            else
            {
                //Add text to text editor
                scriptView.AddText(String.Format(
                    Resources.ToolboxItem_OnActivate_from__0__import___1_,
                    name,
                    Environment.NewLine), -1);
            }

            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            // Requires that the folder exists on disk, that a toolbox is set to resolve the root
            // against, and that a writable scripting view is the active document.
            return !String.IsNullOrEmpty(toolboxItem.Path)
                   && Directory.Exists(toolboxItem.Path)
                   && Toolbox != null
                   && Gui != null
                   && Gui.DocumentViews != null
                   && Gui.DocumentViews.ActiveView is IScriptingView && !(((IScriptingView) Gui.DocumentViews.ActiveView).ReadOnly);
        }

        public IGui Gui { get; set; }
    }
}
