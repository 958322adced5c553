using System;
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    [Serializable]
    public class ToolboxItemScriptingFolder : ToolboxItemFolder, IFileBasedToolboxItem
    {
        /// <summary>
        /// Full directory path; the builder also copies it into Description.
        /// </summary>
        public string Path { get; set; }
    }
}
