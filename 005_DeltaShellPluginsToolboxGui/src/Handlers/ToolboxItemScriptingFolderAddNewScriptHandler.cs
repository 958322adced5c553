/*
 * Context action that creates a new, empty Python script in a toolbox scripting folder and adds a
 * matching script item to the toolbox tree. The name comes from a validated dialog and gets a .py
 * extension when it has none. The name must not match an existing file. After the file is written,
 * the item is attached to the scripting folder that Toolbox resolves for it, and OnScriptFileAdded
 * is notified.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DelftTools.Controls.Swf;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;
using log4net;
using System;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptingFolderAddNewScriptHandler : ToolboxItemHandlerBase<ToolboxItemScriptingFolder>
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ToolboxItemScriptingFolderAddNewScriptHandler));

        public override string Name { get { return Resources.ToolboxItem_Name_Add_new_script; } }
        public override Image Image { get { return Resources.script__plus; } }
        /// <summary>
        /// Internal callback invoked with the new item once it is in its folder; when it is unset,
        /// the item is only added to the tree.
        /// </summary>
        internal Action<ToolboxItemScriptFile> OnScriptFileAdded { get; set; }

        protected override bool OnActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            // determine new file name
            var inputDialog = new InputTextDialog
            {
                Text = Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_Enter_new_script_name,
                ValidationErrorMsg = String.Format("{0} \r\n{1}", Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_The_given_name_is_not_a_valid_filename_, Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_Make_sure_that_it_does_not_contain_any_illegal_characters_),
                ValidationMethod = s => !String.IsNullOrEmpty(s) && s.IndexOfAny(Path.GetInvalidFileNameChars().ToArray()) == -1
            };

            var result = inputDialog.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                return false;
            }

            // The extension check is case-sensitive: "tools" becomes tools.py, "tools.py" stays as
            // it is, and "tools.PY" becomes tools.PY.py.
            var scriptName = inputDialog.EnteredText.EndsWith(".py")
                ? inputDialog.EnteredText
                : inputDialog.EnteredText + ".py";
            var newLocation = Path.Combine(toolboxItem.Path, scriptName);

            // An existing file is never overwritten; the clash is logged and the action reports
            // failure.
            if (File.Exists(newLocation))
            {
                Log.Error(Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_Exception___File_already_exists_);
                return false;
            }
            File.WriteAllText(newLocation, "");
            

            //Add new script item to tree
            var scriptItem = ToolboxBuilder.CreateToolboxItemScriptFile(newLocation);
            var toolboxFolder = Toolbox.FindScriptingFolderFor(newLocation);
            // Without a matching folder, the empty file remains on disk but no tree item is added,
            // and true is still returned.
            if (toolboxFolder != null)
            {
                toolboxFolder.Items.Add(scriptItem);
                if (OnScriptFileAdded != null)
                {
                    OnScriptFileAdded(scriptItem);
                }
            }

            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            return !string.IsNullOrEmpty(toolboxItem.Path) && Directory.Exists(toolboxItem.Path);
        }
    }
}
