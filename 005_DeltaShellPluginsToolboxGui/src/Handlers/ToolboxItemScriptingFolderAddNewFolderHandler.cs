/*
 * Context action that creates a subfolder inside a toolbox scripting folder and makes it a Python
 * package by placing an empty __init__.py in it. The folder name comes from a dialog that accepts
 * only non-empty names without invalid file name characters.
 */
using System.Drawing;
using System.IO;
using DelftTools.Controls.Swf;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptingFolderAddNewFolderHandler : ToolboxItemHandlerBase<ToolboxItemScriptingFolder>
    {
        public override string Name { get { return Resources.ToolboxItem_Name_Add_new_folder; } }

        public override Image Image { get { return Resources.folder_horizontal_plus; } }

        protected override bool OnActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            var folderDialog = new InputTextDialog
            {
                Text = Resources.ToolboxItem_OnActivate_Enter_new_folder_name,
                ValidationErrorMsg = string.Format("{0} \r\n{1}", Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_The_given_name_is_not_a_valid_filename_, Resources.ToolboxItemScriptingFolderAddNewScriptHandler_OnActivate_Make_sure_that_it_does_not_contain_any_illegal_characters_),
                ValidationMethod = s => !string.IsNullOrEmpty(s) && s.IndexOfAny(Path.GetInvalidFileNameChars()) == -1
            };
            var result = folderDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }

            var newLocation = Path.Combine(toolboxItem.Path, folderDialog.EnteredText);
            // An existing folder of that name is reused rather than treated as an error, so the
            // action also adds a missing __init__.py to it.
            if (!Directory.Exists(newLocation))
            {
                Directory.CreateDirectory(newLocation);
            }

            var initFile = Path.Combine(newLocation, "__init__.py");
            // An existing __init__.py is left as it is, keeping its contents, and the action still
            // counts as performed.
            if (File.Exists(initFile))
            {
                return true;
            }

            // File.Create returns an open stream; closing it releases the file and leaves it
            // empty.
            var stream = File.Create(initFile);
            stream.Close();

            return true;
        }

        protected override bool OnCanActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            return !string.IsNullOrEmpty(toolboxItem.Path) && Directory.Exists(toolboxItem.Path);
        }
    }
}
