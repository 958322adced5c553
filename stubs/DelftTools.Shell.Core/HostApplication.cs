// Stand-in for the maker's host application (DelftTools.Shell.Core): it holds the plug-ins, the
// project and the script runner, and activates the plug-ins in the order they were added.
using System;
using System.Collections.Generic;

namespace DelftTools.Shell.Core
{
    public interface IApplication
    {
        IEnumerable<ApplicationPlugin> Plugins { get; }

        Project Project { get; }

        ScriptRunner ScriptRunner { get; }
    }

    public class HostApplication : IApplication
    {
        private readonly List<ApplicationPlugin> plugins = new List<ApplicationPlugin>();

        public HostApplication()
        {
            Project = new Project();
            ScriptRunner = new ScriptRunner();
        }

        public IEnumerable<ApplicationPlugin> Plugins
        {
            get { return plugins; }
        }

        public Project Project { get; private set; }

        public ScriptRunner ScriptRunner { get; private set; }

        public void AddPlugin(ApplicationPlugin plugin)
        {
            plugin.Application = this;
            plugins.Add(plugin);
        }

        public void Run()
        {
            foreach (var plugin in plugins)
            {
                plugin.Activate();
            }
        }
    }

    public class Project
    {
        public Project()
        {
            RootFolder = new Folder();
        }

        public Folder RootFolder { get; private set; }
    }

    public class Folder
    {
        private readonly List<object> items = new List<object>();

        public event EventHandler ItemAdded;

        public IEnumerable<object> Items
        {
            get { return items; }
        }

        public void Add(object item)
        {
            items.Add(item);
            ItemAdded?.Invoke(this, EventArgs.Empty);
        }
    }
}
