using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees
{
    /// <summary>
    /// This class is used to load embedded resources.
    /// Embedded resource names are returned in lowercase, therefore, comparison are done ignoring the test case.
    /// However, you still need to provide the filename with the correct case, including the extension.
    /// Folder naming conventions are not traced, therefore, you do not need to provide those.
    /// </summary>
    public static class ResourceHelper
    {
        private static string GetResourceName(Assembly assembly, string fileName)
        {
            // Resources are looked up under this namespace plus ".Resources.", so files must be
            // embedded in the Resources folder of this assembly.
            string resourceFileName = typeof(ResourceHelper).Namespace + ".Resources." + fileName;
            // The comparison ignores case, but the extension and any subfolder segments must still
            // match; returns null when nothing matches.
            return assembly.GetManifestResourceNames().FirstOrDefault(resource => 
                resource.Equals(resourceFileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Loads the file data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static List<string> LoadData(string fileName)
        {
            // Only resources of this assembly are searched, whoever calls.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly, fileName);

            var data = new List<string>();
            if (resourceName == null)
            {
                // A missing resource gives an empty list instead of an exception, which the
                // importer turns into an empty table.
                return data;
            }
            using (Stream stream = executingAssembly.GetManifestResourceStream(resourceName))
            {
                if (stream != null)
                {
                    // StreamReader uses its default encoding detection, defaulting to UTF-8 when
                    // no byte order mark is present.
                    using (var reader = new StreamReader(stream))
                    {
                        string line = reader.ReadLine();
                        while (line != null)
                        {
                            data.Add(line);
                            line = reader.ReadLine();
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Check if the specified file exists.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>True if the resource files exists.</returns>
        public static bool ResourceExists(string fileName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceFileName = GetResourceName(executingAssembly, fileName);
            // GetResourceName already returned a matching name or null, so this is true exactly
            // when that name is not null.
            return executingAssembly.GetManifestResourceNames().Any(resource =>
                resource.Equals(resourceFileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Loads an image from resources.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>An image or null if the resource is not found.</returns>
        public static Image LoadImage(string fileName)
        {
            Bitmap result = null;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceFileName = GetResourceName(executingAssembly, fileName);
            if (resourceFileName == null)
            {
                return null;
            }
            using (Stream stream = executingAssembly.GetManifestResourceStream(resourceFileName))
            {
                if (stream != null)
                {
                    // A bitmap needs its stream for as long as it lives, so it gets a copy in memory
                    // rather than the resource stream that is disposed here.
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    result = new Bitmap(memoryStream);
                }
            }
            return result;
        }
    }
}
