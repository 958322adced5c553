/*
 * Marks a toolbox folder as file based by giving it a Path, and raises a change notification each
 * time Path is set.
 */
using System;
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    [Serializable]
    public class ToolboxItemScriptingFolder : ToolboxItemFolder, IFileBasedToolboxItem
    {
        private string path;

        public string Path { get { return path; } set { path = value; OnPropertyChanged(nameof(Path)); } }
    }
}
