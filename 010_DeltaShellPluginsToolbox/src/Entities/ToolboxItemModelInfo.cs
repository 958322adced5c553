/*
 * A palette entry carrying a ModelInfo, which, unlike the inherited properties, raises no change
 * event when set.
 */
using DelftTools.Shell.Core;
using DelftTools.Utils;
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    public class ToolboxItemModelInfo : ToolboxItem
    {
        public ModelInfo ModelInfo { get; set; }

        public ToolboxItemModelInfo()
        {
        }
    }
}
