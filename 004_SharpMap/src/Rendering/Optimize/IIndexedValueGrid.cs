using System.Collections.Generic;
using System.Drawing;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    /// Classes implementing this can be rendered efficiently in rgb textures.
    /// </summary>
    internal interface IIndexedValueGrid
    {
        /// <summary>
        /// Gets the cell count.
        /// </summary>
        /// <returns></returns>
        int GetCellCount();

        /// <summary>
        /// Gets the vertices and values for a cell.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns></returns>
        IEnumerable<PointF> GetVerticesPoints(int cellIndex);

        /// <summary>
        /// Gets the fill color for the cell.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns></returns>
        Color GetFillColor(int cellIndex);
    }
}
