/*
 * Context action that copies a Python file chosen by the user into a toolbox scripting folder and
 * adds a matching script item to the toolbox tree. The copy keeps the original file name and
 * refuses to overwrite an existing file. Errors are logged instead of thrown. After a successful
 * copy, the new item is attached to the scripting folder that Toolbox resolves for the new path,
 * and OnScriptFileAdded is notified if it is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;
using log4net;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptingFolderAddNewScriptFromExistingHandler : ToolboxItemHandlerBase<ToolboxItemScriptingFolder>
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ToolboxItemScriptingFolderAddNewScriptFromExistingHandler));

        public override string Name
        {
            get
            {
                return Resources.ToolboxItem_Name_Import_script_from_existing;
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.script_import;
            }
        }

        /// <summary>
        /// Callback invoked with the newly created item after it has been added to its folder.
        /// </summary>
        public Action<ToolboxItemScriptFile> OnScriptFileAdded { get; set; }

        protected override bool OnActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = Resources.ToolboxItem_OnActivate_Select_existing_file,
                Filter = String.Format("{0}|*.py", Resources.ToolboxItem_OnActivate_Python_files),
                CheckFileExists = true,
                AddExtension = true,
            };

            var result = openFileDialog.ShowDialog();
            if (result == DialogResult.Cancel || openFileDialog.FileName == null)
            {
                return false;
            }

            // For example, choosing D:\work\tool.py for folder C:\root\pkg targets
            // C:\root\pkg\tool.py.
            var newLocation = Path.Combine(toolboxItem.Path, Path.GetFileName(openFileDialog.FileName));
            if (File.Exists(newLocation))
            {
                Log.Error(Resources.ToolboxItem_OnActivate_Exception___File_already_exists_);
                return false;
            }

            // Copy failures are logged with the exception message and reported as not performed.
            try
            {
                File.Copy(openFileDialog.FileName, newLocation);
            }
            catch (Exception ex)
            {
                Log.Error(Resources.ToolboxItemScriptingFolderAddNewScriptFromExistingHandler_OnActivate_Exception___ + ex.Message);
                return false;
            }

            //add toolbox item script file to tree
            var scriptItem = ToolboxBuilder.CreateToolboxItemScriptFile(newLocation);
            var toolboxFolder = Toolbox.FindScriptingFolderFor(newLocation);
            // If no scripting folder is found for the new path, the file stays copied on disk but
            // no item is added and no callback fires; true is still returned.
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
