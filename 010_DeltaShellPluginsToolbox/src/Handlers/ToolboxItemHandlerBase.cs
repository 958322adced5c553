/*
 * Base class for typed toolbox item handlers. The public methods accept any ToolboxItem, cast it
 * to T, and forward to the subclass hooks only when the cast succeeds.
 */
using System.Drawing;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox.Handlers
{
    public abstract class ToolboxItemHandlerBase<T> : IToolboxItemHandler where T : ToolboxItem
    {
        public abstract string Name { get; }
        public abstract Image Image { get; }
        public DeltaShell.Plugins.Toolbox.Entities.Toolbox Toolbox { get; set; }

        public bool Activate(ToolboxItem item)
        {
            // CanActivate runs first, so OnActivate never receives a failed cast or an item that
            // OnCanActivate rejects.
            return CanActivate(item) && OnActivate(item as T);
        }

        public bool CanActivate(ToolboxItem item)
        {
            var tItem = item as T;
            return tItem != null && OnCanActivate(tItem);
        }

        protected abstract bool OnActivate(T toolboxItem);
        protected abstract bool OnCanActivate(T toolboxItem);

        public bool IsIntendedFor(ToolboxItem item)
        {
            return item is T;
        }
    }
}
