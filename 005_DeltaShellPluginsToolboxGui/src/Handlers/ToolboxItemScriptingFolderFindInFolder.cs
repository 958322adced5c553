/*
 * Context action that opens a search dialog over a toolbox scripting folder and, for a chosen
 * result, opens its script in a view at the matched member. The dialog uses the tree view's script
 * summary function. When the user asks to navigate, the script's node is also revealed and
 * selected in the tree. ToolboxTreeView must be set before activation.
 */
using System.Drawing;
using DelftTools.Controls;
using DelftTools.Utils.Reflection;
using System.Windows.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Gui.Views;
using DeltaShell.Plugins.Toolbox.Handlers;
using Resources = DeltaShell.Plugins.Toolbox.Gui.Properties.Resources;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    public class ToolboxItemScriptingFolderFindInFolder : ToolboxItemHandlerBase<ToolboxItemScriptingFolder>
    {
        public override string Name
        {
            get
            {
                return Resources.ToolboxItem_Name_Find_in_folder;
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.magnifier;
            }
        }

        public ToolboxTreeView ToolboxTreeView { get; set; }

        protected override bool OnActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            using (var searchDialog = new SearchToolboxDialog
            {
                ScriptingDirectory = toolboxItem.Path,
                GetScriptSummary = ToolboxTreeView.GetScriptSummary
            })
            {
                // Closing the dialog without a result counts as handled and returns true. Failing
                // to map the result to a toolbox item or to a tree node returns false.
                if (searchDialog.ShowDialog() != DialogResult.OK || searchDialog.SelectedResult==null)
                    return true;
                var scriptfileitem = Toolbox.FindScriptFileFor(searchDialog.SelectedResult.FilePath);
                if (scriptfileitem == null) return false;

                if (searchDialog.NavigateToNode)
                {
                    var node = ToolboxTreeView.TreeView.GetNodeByTag(scriptfileitem,false);
                    if (node == null) return false;
                    node.EnsureVisible();
                    ToolboxTreeView.TreeView.SelectedNode = node;
                }
                ToolboxTreeView.OpenViewFor(scriptfileitem, searchDialog.SelectedResult.ScriptMemberInfo);

                return true;
            }
        }

        protected override bool OnCanActivate(ToolboxItemScriptingFolder toolboxItem)
        {
            // Always offered; the folder path is passed to the dialog without checking that it
            // exists.
            return true;
        }
    }
}
