/*
 * Presents the toolbox root node with a fixed localized label and a shared icon, and lists the
 * toolbox's items as its children. Its context menu has a single entry, and that entry runs the
 * ChangeScriptingFolder action if one is set.
 */
using System;
using System.Windows.Forms;
using DelftTools.Controls;
using DelftTools.Controls.Swf;
using DelftTools.Controls.Swf.TreeViewControls;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox.Gui.NodePresenters
{
    using Toolbox = DeltaShell.Plugins.Toolbox.Entities.Toolbox;

    /// <summary>
    /// <see cref="TreeViewNodePresenterBase{T}"/> for rendering <see cref="Toolbox"/> instances in a
    /// <see cref="ToolboxTreeView"/>.
    /// </summary>
    public class ToolboxNodePresenter : TreeViewNodePresenterBase<Toolbox>
    {
        /// <summary>
        /// Loaded once and shared by every toolbox node rather than fetched on each update.
        /// </summary>
        private static readonly System.Drawing.Bitmap ToolboxIcon = Properties.Resources.toolbox;

        /// <summary>
        /// Gets or sets the <see cref="Action"/> to invoke when changing the scripting folder is requested.
        /// </summary>
        public Action ChangeScriptingFolder { get; set; }

        public override void UpdateNode(ITreeNode parentNode, ITreeNode node, Toolbox nodeData)
        {
            node.Text = Properties.Resources.ToolboxNodePresenter_UpdateNode_Toolbox;
            node.Image = ToolboxIcon;
        }

        public override System.Collections.IEnumerable GetChildNodeObjects(Toolbox parentNodeData, ITreeNode node)
        {
            return parentNodeData.Items;
        }

        /// <summary>
        /// A new strip is built on each call. Neither node nor nodeData is used, so every toolbox
        /// node gets the same menu. The strip is returned wrapped in
        /// MenuItemContextMenuStripAdapter.
        /// </summary>
        public override IMenuItem GetContextMenu(ITreeNode node, object nodeData)
        {
            var menu = new ContextMenuStrip();
            var changeScriptingFolder = new ToolStripMenuItem
            {
                Text = Properties.Resources.ToolboxNodePresenter_GetContextMenu_Change_scripting_folder,
                Image = Properties.Resources.Folder
            };
            changeScriptingFolder.Click += (s, args) =>
            {
                // The action is read at click time, so a value assigned after the menu was built
                // still runs. When no action is set, the click does nothing.
                if (ChangeScriptingFolder != null)
                {
                    ChangeScriptingFolder();
                }
            };

            menu.Items.Add(changeScriptingFolder);
            return new MenuItemContextMenuStripAdapter(menu);
        }
    }
}
