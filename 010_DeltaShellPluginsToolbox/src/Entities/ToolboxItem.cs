using System.Drawing;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    /// <summary>
    /// Base of every palette entry; the Entity aspect adds change reporting for Name, Description
    /// and Image.
    /// </summary>
    [Entity]
    public abstract class ToolboxItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Image Image { get; set; }

        protected ToolboxItem()
        {
        }
    }
}
