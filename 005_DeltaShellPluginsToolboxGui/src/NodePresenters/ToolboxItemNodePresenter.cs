/*
 * Presents toolbox entries as tree nodes: each node shows the entry's name and image, folders
 * expand into their items, and script files expand into the member summary that GetScriptSummary
 * builds from their code. Only script files and scripting folders can be renamed or removed, and
 * both actions work straight on disk, so deleting removes the file or the whole directory tree and
 * renaming moves it inside its parent directory. The context menu comes from
 * GetToolboxItemContextMenu, and Rename and Delete entries are appended to it; these call back
 * into the owning tree view. When a script file's LastModified value changes, its child nodes are
 * rebuilt so the summary matches the edited code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DelftTools.Controls;
using DelftTools.Controls.Swf;
using DelftTools.Controls.Swf.TreeViewControls;
using DelftTools.Utils.Reflection;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Toolbox.Entities;
using log4net;
using Directory = System.IO.Directory;
using File = System.IO.File;
using TreeNode = DelftTools.Controls.Swf.TreeViewControls.TreeNode;

namespace DeltaShell.Plugins.Toolbox.Gui.NodePresenters
{
    /// <summary>
    /// <see cref="TreeViewNodePresenterBase{T}"/> for rendering <see cref="ToolboxItem"/> instances in a
    /// <see cref="ToolboxTreeView"/>.
    /// </summary>
    public class ToolboxItemNodePresenter : TreeViewNodePresenterBase<ToolboxItem>
    {
        /// <summary>
        /// Shared by all instances; used to report rename names that are rejected.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(ToolboxItemNodePresenter));

        /// <summary>
        /// Gets or sets the menu provider, used for rendering the context menu associated with a <see cref="ToolboxItem"/>.
        /// </summary>
        public Func<ToolboxItem, IMenuItem> GetToolboxItemContextMenu { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Func{TResult}"/> that retrieves a list of methods within a script.
        /// </summary>
        public Func<string, IList<ScriptMemberInfo>> GetScriptSummary { get; set; }

        public override void UpdateNode(ITreeNode parentNode, ITreeNode node, ToolboxItem data)
        {
            node.Text = data.Name;
            node.Image = data.Image;
        }

        /// <summary>
        /// Children are of mixed kinds: a folder yields its own items, while a script file yields
        /// ScriptMemberInfo entries rather than ToolboxItems. Any other entry, or a script file
        /// when GetScriptSummary is unset, yields an empty sequence and so becomes a leaf.
        /// </summary>
        public override IEnumerable GetChildNodeObjects(ToolboxItem toolboxItem, ITreeNode node)
        {
            var toolboxItemFolder = toolboxItem as ToolboxItemFolder;
            if (toolboxItemFolder != null)
            {
                return toolboxItemFolder.Items;
            }
            var toolboxItemScriptFile = toolboxItem as ToolboxItemScriptFile;
            if (toolboxItemScriptFile != null && GetScriptSummary != null)
            {
                return GetScriptSummary(toolboxItemScriptFile.Script.Code);
            }
            return Enumerable.Empty<ToolboxItem>();
        }

        public override IMenuItem GetContextMenu(ITreeNode sender, object nodeData)
        {
            var toolboxItem = nodeData as ToolboxItem;
            // The menu is null when nodeData is not a ToolboxItem or no provider is set, and null
            // is then returned without standard items.
            var menu = toolboxItem != null && GetToolboxItemContextMenu != null
                           ? GetToolboxItemContextMenu(toolboxItem)
                           : null;
            // The provider's menu is cast to MenuItemContextMenuStripAdapter so the standard items
            // can be appended to its underlying strip, after the provider's own entries.
            if (menu != null)
            {
                ((MenuItemContextMenuStripAdapter) menu).ContextMenuStrip.Items.AddRange(AddStandardItems(toolboxItem));
            }
            return menu;
        }

        public override bool CanRenameNode(ITreeNode node)
        {
            // Allows the same two kinds as CanRemove, so the Rename and Delete entries built in
            // AddStandardItems apply to the same nodes.
            return node.Tag is ToolboxItemScriptFile || node.Tag is ToolboxItemScriptingFolder;
        }

        protected override bool CanRemove(ToolboxItem nodeData)
        {
            return nodeData is ToolboxItemScriptFile || nodeData is ToolboxItemScriptingFolder;
        }

        /// <summary>
        /// Deletes on disk, and the true argument also removes all of the folder's contents. For
        /// any other kind, false is returned and nothing is touched.
        /// </summary>
        protected override bool RemoveNodeData(object parentNodeData, ToolboxItem nodeData)
        {
            var scriptFile = nodeData as ToolboxItemScriptFile;
            if (scriptFile != null)
            {
                File.Delete(scriptFile.Path);
                return true;
            }
            var scriptFolder = nodeData as ToolboxItemScriptingFolder;
            if (scriptFolder != null)
            {
                Directory.Delete(scriptFolder.Path, true);
                return true;
            }
            return false;
        }

        public override bool CanRenameNodeTo(ITreeNode node, string newName)
        {
            var scriptFile = node.Tag as ToolboxItemScriptFile;
            // Only script file names are checked here, because the name becomes a file name. For
            // example, "my/script" contains '/' and is rejected. Scripting folders go straight to
            // the base check.
            if (scriptFile != null && newName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                Log.ErrorFormat(
                    Properties.Resources.ToolboxItemNodePresenter_CanRenameNodeTo_The_file_name___0___contains_illegal_characters_,
                    newName);
                return false;
            }
            return base.CanRenameNodeTo(node, newName);
        }

        public override void OnNodeRenamed(ToolboxItem data, string newName)
        {
            var scriptFile = data as ToolboxItemScriptFile;
            if (scriptFile != null)
            {
                // The label is edited without an extension, and ".py" is added here. For example,
                // renaming "scripts/a.py" to "b" moves the file to "scripts/b.py".
                var newFilePath = Path.Combine(Path.GetDirectoryName(scriptFile.Path), newName + ".py");
                File.Move(scriptFile.Path, newFilePath);
                return;
            }
            var scriptFolder = data as ToolboxItemScriptingFolder;
            if (scriptFolder != null)
            {
                // A folder keeps its parent directory and takes the new name exactly as given,
                // with no extension added.
                var newPath = Path.Combine(Path.GetDirectoryName(scriptFolder.Path), newName);
                Directory.Move(scriptFolder.Path, newPath);
            }
        }

        protected override void OnPropertyChanged(ToolboxItem item, ITreeNode node, PropertyChangedEventArgs e)
        {
            // The base handling runs first, and the script-specific refresh follows it.
            base.OnPropertyChanged(item, node, e);
            var scriptFile = item as ToolboxItemScriptFile;
            if (scriptFile != null)
            {
                // GetMemberName gets the property name from the lambda, so the check follows
                // LastModified if that property is renamed. The null check guards the cast to
                // TreeNode. RefreshChildNodes(true) rebuilds the children, which makes
                // GetChildNodeObjects build the script summary again.
                if (e.PropertyName == TypeUtils.GetMemberName<ToolboxItemScriptFile>(f => f.LastModified) && node != null)
                {
                    ((TreeNode) node).RefreshChildNodes(true);
                }
            }
        }

        /// <summary>
        /// Returns a separator, Rename and Delete for the two editable kinds, and an empty array
        /// otherwise, so AddRange then adds nothing.
        /// </summary>
        private ToolStripItem[] AddStandardItems(ToolboxItem toolboxItem)
        {
            if (toolboxItem is ToolboxItemScriptFile || toolboxItem is ToolboxItemScriptingFolder)
            {
                var separator = new ToolStripSeparator();
                var deleteToolStripItem = new ToolStripMenuItem
                    {
                        Text = Properties.Resources.ToolboxItemNodePresenter_AddStandardItems_Delete,
                        Image = Properties.Resources.cross
                    };
                var renameToolStripItem = new ToolStripMenuItem
                    {
                        Text = Properties.Resources.ToolboxItemNodePresenter_AddStandardItems_Rename,
                        Image = Properties.Resources.document_rename
                    };

                // The handlers do not use toolboxItem; they ask the owning TreeView to delete node
                // data or to start editing a label.
                deleteToolStripItem.Click += (s, e) => TreeView.DeleteNodeData();
                renameToolStripItem.Click += (s, e) => TreeView.StartLabelEdit();

                return new ToolStripItem[] { separator, renameToolStripItem, deleteToolStripItem };
            }
            return new ToolStripItem[] {};
        }
    }
}
