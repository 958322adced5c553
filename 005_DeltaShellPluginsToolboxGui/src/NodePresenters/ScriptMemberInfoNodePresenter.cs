/*
 * Renders script member nodes in the toolbox tree, showing the member's name as text and an icon
 * chosen by member kind.
 */
using System.Drawing;
using System.Reflection;
using DelftTools.Controls;
using DelftTools.Controls.Swf.TreeViewControls;
using DelftTools.Utils.Drawing;
using DeltaShell.Plugins.Scripting;
using ShellResources = DeltaShell.Plugins.Toolbox.Gui.Properties.Resources;

namespace DeltaShell.Plugins.Toolbox.Gui.NodePresenters
{
    public class ScriptMemberInfoNodePresenter : TreeViewNodePresenterBase<ScriptMemberInfo>
    {
        private Image methodImage = ShellResources.asterisk_small;
        private Image classImage = ShellResources.status_offline;

        public override void UpdateNode(ITreeNode parentNode, ITreeNode node, ScriptMemberInfo nodeData)
        {
            node.Text = nodeData.Name;
            // Methods get the method icon; any other member type, not only classes, gets the class
            // icon.
            node.Image = nodeData.MemberType == MemberTypes.Method ? methodImage : classImage;
        }
    }
}
