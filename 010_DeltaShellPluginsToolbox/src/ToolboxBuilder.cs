using System.Collections.Generic;
using System.IO;
using System.Linq;
using DelftTools.Shell.Core;
using DelftTools.Utils.Collections.Generic;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Properties;

namespace DeltaShell.Plugins.Toolbox
{
    /// <summary>
    /// Top-level items come out in a fixed order: models, data items, then scripts. A null input
    /// skips its folder.
    /// </summary>
    public class ToolboxBuilder
    {
        public DeltaShell.Plugins.Toolbox.Entities.Toolbox Build()
        {
            var toolbox = new DeltaShell.Plugins.Toolbox.Entities.Toolbox {Items = new EventedList<ToolboxItem>(), ScriptingRootDirectory = ScriptingDirectory};

            if (ModelInfos != null)
            {
                // One subfolder per category, named after it. For example, three ModelInfos with
                // categories "A", "A" and "B" give subfolders A with two items and B with one.
                IEnumerable<ToolboxItemFolder> modelFolders = ModelInfos.GroupBy(mi => mi.Category)
                    .Select(g => CreateToolboxItemFolder(g.Key, g.Select(CreateToolboxItemModelInfo)));
                toolbox.Items.Add(CreateToolboxItemFolder(Resources.ToolboxBuilder_Build_Models, modelFolders));
            }

            if (DataItemInfos != null)
            {
                // Grouped the same way as the models, by Category.
                IEnumerable<ToolboxItemFolder> dataItemInfoFolders = DataItemInfos.GroupBy(mi => mi.Category)
                    .Select(g => CreateToolboxItemFolder(g.Key, g.Select(CreateToolboxItemDataItemInfo)));
                toolbox.Items.Add(CreateToolboxItemFolder(Resources.ToolboxBuilder_Build_Items, dataItemInfoFolders));
            }

            if(ScriptingDirectory!=null)
            {
                // CreateDirectory creates a missing folder and returns an existing one, so a
                // missing scripts folder yields an empty scripting folder instead of an error.
                toolbox.Items.Add(CreateToolboxItemScriptingFolder(ScriptingDirectory, CreateScriptItems(Directory.CreateDirectory(ScriptingDirectory))));
            }

            return toolbox;
        }

        /// <summary>
        /// The directory from which the script items of the toolbox are created
        /// </summary>
        public string ScriptingDirectory { get; set; }

        /// <summary>
        /// The <see cref="ModelInfo"/>s used to create the models from the toolbox
        /// </summary>
        public IEnumerable<ModelInfo> ModelInfos { get; set; }
        /// <summary>
        /// The <see cref="DataItemInfo"/>s used to create the data items from the toolbox
        /// </summary>
        public IEnumerable<DataItemInfo> DataItemInfos { get; set; }

        /// <summary>
        /// Creates a toolbox script file item from a file
        /// </summary>
        public static ToolboxItemScriptFile CreateToolboxItemScriptFile(string path)
        {
            return new ToolboxItemScriptFile
                       {
                           Name = Path.GetFileNameWithoutExtension(path),
                           Description = path,
                           Image = Resources.script,
                           Path = path
                       };
        }

        /// <summary>
        /// Creates a Toolbox Item Model Info from a Model Info
        /// </summary>
        public static ToolboxItemModelInfo CreateToolboxItemModelInfo(ModelInfo modelInfo)
        {
            // For Name "Flow" and Category "Hydro" the description is "Flow (Hydro)". Without its
            // own image the default model image is used.
            return new ToolboxItemModelInfo
                       {
                           Name = modelInfo.Name,
                           Description = string.Format("{0} ({1})", modelInfo.Name, modelInfo.Category),
                           Image = modelInfo.Image ?? Resources.Model,
                           ModelInfo = modelInfo
                       };
        }
        
        /// <summary>
        /// Creates a Toolbox Item Data Item Info from a Data Item Info
        /// </summary>
        public static ToolboxItemDataItemInfo CreateToolboxItemDataItemInfo(DataItemInfo dataItemInfo)
        {
            // Same layout as model items, with the default data item image as the fallback.
            return new ToolboxItemDataItemInfo
                       {
                           Name = dataItemInfo.Name,
                           Description = string.Format("{0} ({1})", dataItemInfo.Name, dataItemInfo.Category),
                           Image = dataItemInfo.Image ?? Resources.DataItem,
                           DataItemInfo = dataItemInfo
                       };
        }
        
        public static ToolboxItemFolder CreateToolboxItemFolder(string folderName, IEnumerable<ToolboxItem> toolboxItems)
        {
            return new ToolboxItemFolder
                       {
                           Name = folderName,
                           Description = folderName,
                           Image = Resources.Folder,
                           Items = new EventedList<ToolboxItem>(toolboxItems)
                       };
        }

        /// <summary>
        /// A null toolboxItems gives an empty folder. The name is the last path segment, e.g.
        /// C:\Scripts\Tools becomes "Tools".
        /// </summary>
        public static ToolboxItemScriptingFolder CreateToolboxItemScriptingFolder(string path, IEnumerable<ToolboxItem> toolboxItems = null)
        {
            return new ToolboxItemScriptingFolder
                       {
                           Name = new DirectoryInfo(path).Name,
                           Description = path,
                           Image = Resources.Folder,
                           Items = new EventedList<ToolboxItem>(toolboxItems ?? Enumerable.Empty<ToolboxItem>()),
                           Path = path
                       };
        }

        /// <summary>
        /// Takes a directory and creates toolbox entries for the scripting folder: a folder item for
        /// each subdirectory and a script item for each .py file other than __init__.py
        /// </summary>
        /// <param name="scriptingDirectoryInfo"></param>
        public static IEnumerable<ToolboxItem> CreateScriptItems(DirectoryInfo scriptingDirectoryInfo)
        {
            // This is a lazy iterator, so the disk is read only when the result is enumerated, and
            // again on each enumeration. Subfolders come before files, and subfolders without any
            // .py files still appear as empty folders.
            foreach (DirectoryInfo subfolder in scriptingDirectoryInfo.EnumerateDirectories())
            {
                IEnumerable<ToolboxItem> toolboxItems = CreateScriptItems(subfolder);
                yield return CreateToolboxItemScriptingFolder(subfolder.FullName, toolboxItems);
            }

            foreach (FileInfo fileSystemInfo in scriptingDirectoryInfo.EnumerateFiles("*.py"))
            {
                // The lowercase comparison also skips __INIT__.py and other casings.
                string fileNameLowerCase = fileSystemInfo.Name.ToLower();
                if (fileNameLowerCase != "__init__.py")
                {
                    yield return CreateToolboxItemScriptFile(fileSystemInfo.FullName);  
                }
            }
        }
    }
}
