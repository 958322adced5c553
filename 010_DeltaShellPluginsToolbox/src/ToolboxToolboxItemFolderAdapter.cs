/*
 * Presents the Toolbox itself as a folder whose Items are the toolbox's own list, so path lookups
 * can start at the toolbox when no scripting folder exists.
 */
using DelftTools.Utils.Collections.Generic;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox
{
    public class ToolboxToolboxItemFolderAdapter : ToolboxItemFolder
    {
        private readonly Entities.Toolbox toolbox;
        
        public ToolboxToolboxItemFolderAdapter(Entities.Toolbox toolbox)
        {
            this.toolbox = toolbox;
        }

        public override IEventedList<ToolboxItem> Items { get { return toolbox.Items; } set { toolbox.Items = value; } }
    }
}
