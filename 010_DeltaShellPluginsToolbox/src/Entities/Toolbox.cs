using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.IO;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    /// <summary>
    /// Represents the toolbox.
    /// </summary>
    /// <seealso cref="IToolboxItem"/>
    [Entity(FireOnCollectionChange = false)]
    public class Toolbox : INotifyPropertyChange, INotifyCollectionChange
    {
        private IEventedList<ToolboxItem> items;
        private string scriptingRootDirectory;

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Reports the changes of the items, of the items in folders too.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event NotifyCollectionChangingEventHandler CollectionChanging;

        public bool SkipChildItemEventBubbling { get; set; }

        public bool HasParent { get; set; }

        /// <summary>
        /// Gets or sets the items within this toolbox.
        /// </summary>
        public IEventedList<ToolboxItem> Items
        {
            get { return items; }
            set
            {
                if (items != null)
                {
                    items.CollectionChanged -= OnItemsCollectionChanged;
                }
                items = value;
                if (items != null)
                {
                    items.CollectionChanged += OnItemsCollectionChanged;
                }
                OnPropertyChanged(nameof(Items));
            }
        }
        
        /// <summary>
        /// Gets or sets the full path of the root directory of the scripting extensions.
        /// </summary>
        public string ScriptingRootDirectory
        {
            get { return scriptingRootDirectory; }
            set
            {
                scriptingRootDirectory = value;
                OnPropertyChanged(nameof(ScriptingRootDirectory));
            }
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            CollectionChanged?.Invoke(sender, e);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Finds the <see cref="ToolboxItemFolder"/> associated with the specified <paramref name="path"/>
        /// </summary>
        /// <param name="path">The path to find the containing <see cref="ToolboxItemFolder"/> for</param>
        /// <returns>The containing <see cref="ToolboxItemFolder"/> or <see langword="null"/> 
        /// if the <paramref name="path"/> is <see langword="null"/>.</returns>
        /// 
        /// <exception cref="ArgumentException">When <paramref name="path"/> argument is not an absolute path.</exception>
        public ToolboxItemFolder FindScriptingFolderFor(string path)
        {
            // Only absolute paths are accepted, so relative input fails here before any lookup is
            // attempted.
            if (FileUtils.PathIsRelative(path))
            {
                throw new ArgumentException(Properties.Resources.Toolbox_FindScriptingFolderFor_Path_must_be_full_path);
            }

            // A path with an extension is taken as a file and reduced to its directory; one
            // without is taken as a folder itself, so a folder whose name contains a dot is
            // treated as a file.
            string relativeFolderPath = !Path.HasExtension(path) ? path : Path.GetDirectoryName(path);

            if (relativeFolderPath == null)
            {
                return null;
            }

            // The root prefix is stripped so only folder names below the root remain. A path
            // outside the root keeps its drive and folders and will normally find no match.
            if (ScriptingRootDirectory != null && relativeFolderPath.StartsWith(ScriptingRootDirectory))
            {
                // assume rootDirectory is normalized, othe we should do extensive operations to ensure the 
                // resulting path is normalized.
                relativeFolderPath = relativeFolderPath.Substring(ScriptingRootDirectory.Length).TrimStart(new[] { Path.DirectorySeparatorChar });
            }

            // Empty entries are dropped, so doubled or trailing separators do not produce empty
            // names. An empty relative path yields no names and the start folder is returned.
            var folderNames = relativeFolderPath.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);

            // The walk starts at the first scripting folder among the top-level items; without
            // one, the toolbox's own item list is wrapped to act as the root.
            var currentFolder = Items.OfType<ToolboxItemScriptingFolder>().FirstOrDefault() ?? 
                (ToolboxItemFolder)new ToolboxToolboxItemFolderAdapter(this);

            foreach (var folderName in folderNames)
            {
                // Names are compared case-sensitively with ==, so a path differing only in case
                // from the tree is not found.
                var folder = currentFolder.Items.OfType<ToolboxItemFolder>().FirstOrDefault(i => i.Name == folderName);
                if (folder == null)
                {
                    return null;
                }
                currentFolder = folder;
            }

            return currentFolder;
        }

        /// <summary>
        /// Finds the <see cref="ToolboxItemScriptFile"/> associated with the specified <paramref name="path"/>
        /// </summary>
        /// <param name="path">The path to find the containing <see cref="ToolboxItemScriptFile"/> for</param>
        /// <returns>The containing <see cref="ToolboxItemScriptFile"/> or <see langword="null"/>
        /// if the <paramref name="path"/> is <see langword="null"/>.</returns>
        /// 
        /// <exception cref="ArgumentException">When <paramref name="path"/> argument is not an absolute path.</exception>
        public ToolboxItemScriptFile FindScriptFileFor(string path)
        {
            var scriptingFolderFor = FindScriptingFolderFor(path);

            if (scriptingFolderFor == null)
            {
                return null;
            }
          
            // Script items are matched by name without extension, so two files differing only in
            // extension in one folder resolve to the first.
            return scriptingFolderFor.Items.OfType<ToolboxItemScriptFile>().FirstOrDefault(
                i => i.Name == Path.GetFileNameWithoutExtension(path));
        }
    }
}
