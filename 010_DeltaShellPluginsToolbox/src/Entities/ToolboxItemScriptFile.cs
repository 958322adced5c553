/*
 * Represents a toolbox entry backed by a script file on disk. It exposes a Script that is built on
 * first use from Path, with its code read from the file. Setting LastModified to a new value reads
 * the file again into a Script that has already been built and raises a change notification.
 */
using System;
using DeltaShell.Plugins.Scripting;
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    [Serializable]
    public class ToolboxItemScriptFile : ToolboxItem, IFileBasedToolboxItem
    {
        private Script script;
        private DateTime lastModified;

        private string path;

        public string Path { get { return path; } set { path = value; OnPropertyChanged(nameof(Path)); } }

        public Script Script
        {
            get
            {
                // The script is built on first access and cached; later edits on disk reach it when
                // LastModified changes.
                if (script == null)
                {
                    script = new Script {Name = Name};
                    // If no file exists at Path, the new script gets only its Name and no Code is
                    // assigned.
                    if (System.IO.File.Exists(Path))
                    {
                        Script.Code = System.IO.File.ReadAllText(Path);
                    }
                }
                return script;
            }
        }

        public DateTime LastModified
        {
            get { return lastModified; }
            set
            {
                // Assigning the same timestamp returns early, so the file is not read and no
                // PropertyChanged is raised.
                if (lastModified == value)
                {
                    return;
                }
                lastModified = value;
                // A script that has not been built yet is skipped, because its first access reads
                // the current file anyway.
                if (script != null && System.IO.File.Exists(Path))
                {
                    script.Code = System.IO.File.ReadAllText(Path);
                }
                OnPropertyChanged(nameof(LastModified));
            }
        }
    }
}
