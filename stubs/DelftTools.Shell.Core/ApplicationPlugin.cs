// Stand-in for the maker's host application (DelftTools.Shell.Core): the plug-in types it loads.
using System.Collections.Generic;
using System.Linq;

namespace DelftTools.Shell.Core
{
    public interface IPlugin
    {
    }

    public abstract class ApplicationPlugin : IPlugin
    {
        public abstract string Name { get; }

        public abstract string DisplayName { get; }

        public abstract string Description { get; }

        public abstract string Version { get; }

        public virtual string FileFormatVersion
        {
            get { return Version; }
        }

        /// <summary>Set by the host before it activates the plug-in.</summary>
        public IApplication Application { get; set; }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        public virtual IEnumerable<ModelInfo> GetModelInfos()
        {
            return Enumerable.Empty<ModelInfo>();
        }

        public virtual IEnumerable<DataItemInfo> GetDataItemInfos()
        {
            return Enumerable.Empty<DataItemInfo>();
        }
    }
}
