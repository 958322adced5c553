/*
 * Launches the platform's file manager on a toolbox location. It implements the handler interface
 * directly rather than through the typed base class, and offers itself only for script file and
 * scripting folder items.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Handlers;

namespace DeltaShell.Plugins.Toolbox.Gui.Handlers
{
    /// <summary>
    /// Opens the item's folder in the file manager; for a script file, the folder that holds it.
    /// </summary>
    public class ToolboxItemScriptingFolderOpenInWinExplorer : IToolboxItemHandler
    {
        public string Name
        {
            get
            {
                return Resources.ToolboxItem_Name_Open_location_with_windows_explorer;
            }
        }

        public Image Image
        {
            get
            {
                return Resources.folder_stand;
            }
        }

        public Entities.Toolbox Toolbox { get; set; }

        public bool Activate(ToolboxItem item)
        {
            if (!(item is ToolboxItemScriptFile) && !(item is ToolboxItemScriptingFolder))
            {
                return false;
            }

            // For a script file such as C:\root\pkg\mod.py, the opened path is C:\root\pkg; a
            // folder item's own path is used as it is.
            string path = item is ToolboxItemScriptFile ? Path.GetDirectoryName(((ToolboxItemScriptFile)item).Path) : ((ToolboxItemScriptingFolder)item).Path;

            // On Unix platforms xdg-open is started, elsewhere Explorer.exe. The path is wrapped
            // in quotes so that spaces in it do not split it into several arguments.
            using (var process = new Process
            {
                EnableRaisingEvents = false,
                StartInfo =
                {
                    FileName = Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : "Explorer.exe",
                    Arguments = string.Format("\"{0}\"", path),
                    WindowStyle = ProcessWindowStyle.Normal
                }
            })
            {
                // Disposing the Process object afterwards only releases the local handle; the
                // started file manager keeps running.
                process.Start();
            }
            return true;
        }

        public bool CanActivate(ToolboxItem item)
        {
            // Only the item type is checked; the path is not checked for existence on disk.
            return IsIntendedFor(item);
        }

        public bool IsIntendedFor(ToolboxItem item)
        {
            return item is ToolboxItemScriptFile || item is ToolboxItemScriptingFolder;
        }
    }
}
