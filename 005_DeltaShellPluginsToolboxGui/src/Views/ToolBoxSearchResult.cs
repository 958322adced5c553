/*
 * Holds one toolbox search hit: an image, a name, a script file path and description, plus script
 * member info.
 */
using DelftTools.Controls.Swf;
using DeltaShell.Plugins.Scripting;
using System.Drawing;

namespace DeltaShell.Plugins.Toolbox.Gui.Views
{
    public class ToolBoxSearchResult
    {
        public Image Image { get; set; }
        public string Name { get; set; }
        public string FilePath { get; set; }
        public string FileDescription { get; set; }
        public ScriptMemberInfo ScriptMemberInfo { get; set; }
    }
}
