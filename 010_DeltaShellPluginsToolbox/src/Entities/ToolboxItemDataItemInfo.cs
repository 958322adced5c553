/*
 * A palette entry carrying a DataItemInfo, which, unlike the inherited properties, raises no
 * change event when set.
 */
using DelftTools.Shell.Core;
using DelftTools.Utils;
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    public class ToolboxItemDataItemInfo : ToolboxItem
    {
        public DataItemInfo DataItemInfo { get; set; }

        public ToolboxItemDataItemInfo()
        {
        }
    }
}
