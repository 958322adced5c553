/*
 * Context action on a toolbox script file that writes an import statement for it into the active
 * scripting view. OnCanActivate requires that the file exists, that a toolbox and GUI are set and
 * that the active document is a writable IScriptingView. OnActivate turns the file's path under
 * the toolbox scripting root into a dotted module name. It then inserts a plain import or, when
 * UseAlias is set, an aliased import after asking the user for the alias.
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
    public class ToolboxItemScriptFileAddAsImportHandler : ToolboxItemHandlerBase<ToolboxItemScriptFile>
    {
        public override string Name
        {
            get
            {
                // The menu caption gets the alias suffix only when UseAlias is set; otherwise the
                // placeholder is filled with an empty string.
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

        public IGui Gui { get; set; }

        public bool UseAlias { get; set; }

        protected override bool OnActivate(ToolboxItemScriptFile toolboxItem)
        {
            var scriptView = Gui.DocumentViews.ActiveView as IScriptingView;
            if (scriptView == null)
            {
                return false;
            }

            // The module name is the path relative to the scripting root, with separators turned
            // into dots and the .py text removed. For example, with backslash as separator, root
            // C:\root and file C:\root\pkg\mod.py give \pkg\mod.py, then .pkg.mod.py, then
            // pkg.mod.py, then pkg.mod.
            var name = toolboxItem.Path.Replace(Toolbox.ScriptingRootDirectory, "")
                .Replace(Path.DirectorySeparatorChar, '.')
                .TrimStart('.')
                .Replace(".py", "");
            if (UseAlias)
            {
                var aliasDialog = new InputTextDialog { Text = Resources.ToolboxItem_OnActivate_Enter_alias_for_import };

                // Cancelling the alias prompt leaves the editor untouched and reports the action
                // as not performed.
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

        protected override bool OnCanActivate(ToolboxItemScriptFile toolboxItem)
        {
            return !String.IsNullOrEmpty(toolboxItem.Path) 
                   && File.Exists(toolboxItem.Path)
                   && Toolbox != null
                   && Gui != null
                   && Gui.DocumentViews != null
                   && Gui.DocumentViews.ActiveView is IScriptingView && !(((IScriptingView) Gui.DocumentViews.ActiveView).ReadOnly)
                   && toolboxItem.Path != Toolbox.ScriptingRootDirectory;
        }
    }
}
