using System.Drawing;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox.Handlers
{
    /// <summary>
    /// Base interface for any plugin wanting to create new toolbox items.
    /// To create new a toolbox item handler:
    /// Create a class that inherits this interface.
    /// </summary>
    public interface IToolboxItemHandler
    {
        /// <summary>
        /// Name of handler.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Image of handler.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Toolbox this handler is link to.
        /// </summary>
        Entities.Toolbox Toolbox { get; set; }

        /// <summary>
        /// Activates the toolbox item associated with this handler.
        /// </summary>
        /// <returns>True for success.</returns>
        bool Activate(Entities.ToolboxItem item);

        /// <summary>
        /// Checks if the item can be activated.
        /// </summary>
        /// <param name="item">Item to check</param>
        /// <returns>True if activation is possible.</returns>
        bool CanActivate(Entities.ToolboxItem item);

        /// <summary>
        /// Check if this handler is intended for an item of that type.
        /// </summary>
        /// <returns>True if this handler accepts that toolbox item type.</returns>
        bool IsIntendedFor(Entities.ToolboxItem item);
    }
}
