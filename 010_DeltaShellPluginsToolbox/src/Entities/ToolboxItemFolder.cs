using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections.Generic;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    public class ToolboxItemFolder : ToolboxItem
    {
        /// <summary>
        /// Child entries of this folder; the constructor leaves this null until assigned.
        /// </summary>
        public virtual IEventedList<ToolboxItem> Items { get; set; }

        public ToolboxItemFolder()
        {
        }
    }
}
