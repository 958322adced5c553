/*
 * Keeps the toolbox item tree in step with the Python scripts and folders under the toolbox's
 * ScriptingRootDirectory. The constructor points a FileSystemWatcher at that directory and its
 * subdirectories and attaches the handlers; if the directory does not exist, nothing is watched.
 * Created, Deleted and Renamed events add, remove or re-path items, finding the parent folder
 * through Toolbox.FindScriptingFolderFor, while Changed only refreshes a script's LastModified.
 * Dispose stops the watcher and detaches every handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DeltaShell.Plugins.Toolbox.Entities;
using log4net;

namespace DeltaShell.Plugins.Toolbox
{
    /// <summary>
    /// Class to manage two way synchronization between toolbox and file system.
    /// </summary>
    public class ToolboxFileSystemSynchronizer: IDisposable
    {
        /// <summary>
        /// Cleared in Dispose, so the handlers need a live instance and must not run after
        /// disposal.
        /// </summary>
        private Entities.Toolbox toolbox;
        /// <summary>
        /// Always created, but only given a Path and handlers when the scripting root exists.
        /// </summary>
        private readonly FileSystemWatcher watcher = new FileSystemWatcher();

        private static readonly ILog Log = LogManager.GetLogger(typeof (ToolboxFileSystemSynchronizer));

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxFileSystemSynchronizer"/> to manage the specified
        /// <see cref="Entities.Toolbox"/> instance.
        /// </summary>
        /// <param name="toolbox"></param>
        public ToolboxFileSystemSynchronizer(Entities.Toolbox toolbox)
        {
            this.toolbox = toolbox;
            // With a missing root the watcher keeps no Path and raises nothing; setting
            // SynchronizingObject still works.
            if(!Directory.Exists(toolbox.ScriptingRootDirectory))
            {
                return;
            }
            watcher.Path = toolbox.ScriptingRootDirectory;
            watcher.IncludeSubdirectories = true;
            watcher.EnableRaisingEvents = true;
            watcher.Created += WatcherOnCreated;
            watcher.Deleted += WatcherDeleted;
            watcher.Renamed += WatcherRenamed;
            watcher.Error += WatcherError;
            watcher.Changed += WatcherChanged;
            
        }

        /// <summary>
        /// Gets or sets the <see cref="ISynchronizeInvoke"/> instance to used as SynchronizingObject
        /// when dispatching events on the watched directories.
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject 
        {
            // When set, the watcher raises its events through this object instead of on its own
            // thread pool thread.
            get
            {
                return watcher.SynchronizingObject;
            }
            set
            {
                watcher.SynchronizingObject = value;
            }
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            // Raising is switched off before the handlers are removed, so no event arrives halfway
            // through teardown.
            watcher.EnableRaisingEvents = false;
            watcher.Created -= WatcherOnCreated;
            watcher.Deleted -= WatcherDeleted;
            watcher.Renamed -= WatcherRenamed;
            watcher.Error -= WatcherError;
            watcher.Changed -= WatcherChanged;
            SynchronizingObject = null;
            watcher.Dispose();
            toolbox = null;
        }

        // for now only read-only changed are synced
        // non-readonly changes are synced in file's ToolboxItem.OnDescriptionChanged
        private void WatcherChanged(object sender, FileSystemEventArgs e)
        {
            if(e.ChangeType != WatcherChangeTypes.Changed)
            {
                return;
            }

            // FindItemFor may return a folder or any file-based item; only script files carry
            // LastModified, so anything else is ignored.
            var item = FindItemFor(e.FullPath) as ToolboxItemScriptFile;
            if (item == null)
            {
                return;
            }
            item.LastModified = File.GetLastWriteTime(e.FullPath);
        }
        
        private static void WatcherError(object sender, ErrorEventArgs e)
        {
            Log.ErrorFormat(Properties.Resources.ToolboxFileSystemSynchronizer_WatcherError_Error____0_, e.GetException());
        }

        private void WatcherRenamed(object sender, RenamedEventArgs e)
        {
            // Only the name's ".py" ending is tested, so renaming one script to another is handled
            // as a delete of the old item followed by an add of a new one.
            var isNewItemScript = e.Name.EndsWith(".py");
            var isOldItemScript = e.OldName.EndsWith(".py");
           
            if (isOldItemScript)
            {
                DeleteToolboxItemFor(e.OldFullPath);
            }

            if(isNewItemScript)
            {
                // add script to toolboxman as well
                var toolboxItemFolder = toolbox.FindScriptingFolderFor(e.FullPath);
                if (toolboxItemFolder != null)
                {
                    toolboxItemFolder.Items.Add(ToolboxBuilder.CreateToolboxItemScriptFile(e.FullPath));
                }
            }

            // renaming a folder?
            if (!Path.HasExtension(e.OldFullPath) && !Path.HasExtension(e.FullPath))
            {
                //renaming a folder.
                var oldItemFolder = toolbox.FindScriptingFolderFor(e.OldFullPath) as ToolboxItemScriptingFolder;
                // The lookup uses the old path because the tree still holds the old folder name,
                // e.g. renaming root\a to root\b walks to "a".
                if(oldItemFolder == null)
                {
                    return;
                }
                // update path + name
                oldItemFolder.Name = new DirectoryInfo(e.FullPath).Name;
                // Path and Description hold the full path, so both follow the rename.
                oldItemFolder.Path = e.FullPath;
                oldItemFolder.Description = e.FullPath;
                // Children still hold paths under the old folder and are rewritten as well.
                ReplacePathRecursive(oldItemFolder, e.OldFullPath, e.FullPath);
            }
        }
        private void WatcherDeleted(object sender, FileSystemEventArgs e)
        {
            DeleteToolboxItemFor(e.FullPath);
        }

        private void WatcherOnCreated(object sender, FileSystemEventArgs e)
        {
            // Package __init__.py files are not shown as scripts.
            if (e.Name.EndsWith(".py") && !e.Name.EndsWith("__init__.py"))
            {
                var folderFor = toolbox.FindScriptingFolderFor(e.FullPath);

                // Skips the add if the parent is not in the tree or already holds an item with
                // this exact path, so the same file is never listed twice.
                if (folderFor == null || folderFor.Items.OfType<ToolboxItemScriptFile>().Any(i => i.Path == e.FullPath))
                {
                    return;
                }
                
                folderFor.Items.Add(ToolboxBuilder.CreateToolboxItemScriptFile(e.FullPath));
            }
            else if (!Path.HasExtension(e.Name))
            {   
                // A path without an extension resolves to that folder itself, so the parent is
                // looked up from the directory name, e.g. root\tools\new resolves to the folder
                // for root\tools.
                var folderFor = toolbox.FindScriptingFolderFor(Path.GetDirectoryName(e.FullPath));
                if (folderFor == null)
                {
                    return;
                }

                folderFor.Items.Add(ToolboxBuilder.CreateToolboxItemScriptingFolder(e.FullPath));
            }
        }

        /// <summary>
        /// Uses String.Replace on every nested path, e.g. with C:\s\a renamed to C:\s\b,
        /// C:\s\a\x.py becomes C:\s\b\x.py and Description is set to match.
        /// </summary>
        private static void ReplacePathRecursive(ToolboxItemFolder folder, string oldFullPath, string fullPath)
        {
            foreach (var item in folder.Items)
            {
                var scriptingFolder = item as ToolboxItemScriptingFolder;
                if (scriptingFolder != null)
                {
                    scriptingFolder.Path = scriptingFolder.Path.Replace(oldFullPath, fullPath);
                    scriptingFolder.Description = scriptingFolder.Path;
                    ReplacePathRecursive(scriptingFolder, oldFullPath, fullPath);
                }
                var fileBasedItem = item as ToolboxItemScriptFile;
                if (fileBasedItem != null)
                {
                    fileBasedItem.Path = fileBasedItem.Path.Replace(oldFullPath, fullPath);
                    fileBasedItem.Description = fileBasedItem.Path;
                }
            }
        }

        /// <summary>
        /// For a folder path the lookup returns the folder itself, which matches by Path; for a
        /// file path it returns the parent, whose children are then searched.
        /// </summary>
        private ToolboxItem FindItemFor(string fullPath)
        {
            var itemFor = toolbox.FindScriptingFolderFor(fullPath);
            if (IsItemForPath(itemFor, fullPath))
            {
                return itemFor;
            }
            if (itemFor == null || itemFor.Items == null)
            {
                return null;
            }

            return itemFor.Items.FirstOrDefault(i => IsItemForPath(i, fullPath));
        }

        /// <summary>
        /// Only file-based items can match, and only by exact, case-sensitive string equality with
        /// the full path.
        /// </summary>
        private static bool IsItemForPath(ToolboxItem toolboxItem, string fullPath)
        {
            var fileBasedToolboxItem = toolboxItem as IFileBasedToolboxItem;
            return fileBasedToolboxItem != null && fileBasedToolboxItem.Path == fullPath;
        }

        private void DeleteToolboxItemFor(string fullPath)
        {
            var toolboxItem = FindItemFor(fullPath);

            if(toolboxItem == null)
            {
                return;
            }

            // For a file this is the parent folder that holds the item.
            var folderFor = toolbox.FindScriptingFolderFor(fullPath);
            if(folderFor == null)
            {
                return;
            }

            // For a folder path the lookup returned the folder itself, so its parent is found from
            // the directory name before removing.
            var folder = toolboxItem as ToolboxItemFolder;
            if(folder != null)
            {
                var directory = Path.GetDirectoryName(fullPath);
                folderFor = toolbox.FindScriptingFolderFor(directory);
            }

            if (folderFor == null) { return; }
            folderFor.Items.Remove(toolboxItem);
        }
    }
}
