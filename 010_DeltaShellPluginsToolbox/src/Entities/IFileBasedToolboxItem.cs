/*
 * Declares a contract for toolbox items backed by a file, exposing a settable path.
 */
using DelftTools.Utils.Aop;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    public interface IFileBasedToolboxItem
    {
        /// <summary>
        /// Both readable and writable; no format or validation is imposed here.
        /// </summary>
        string Path { get; set; }
    }
}
