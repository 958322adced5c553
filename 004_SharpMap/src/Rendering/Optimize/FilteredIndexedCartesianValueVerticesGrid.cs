using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    ///     Indexed grid wrapper for a list of indices.
    /// </summary>
    /// <remarks>
    ///     The list of indices represents the selected subset.
    /// </remarks>
    /// <seealso cref="SharpMap.Rendering.Optimize.IndexedCartesianValueVerticesGrid" />
    internal class FilteredIndexedCartesianValueVerticesGrid : IndexedCartesianValueVerticesGrid
    {
        /// <summary>
        ///     The selected x-indices.
        /// </summary>
        public readonly int[] CellIndexX;

        /// <summary>
        ///     The selected y-indices.
        /// </summary>
        public readonly int[] CellIndexY;

        /// <summary>
        ///     Initializes a new instance of the <see cref="FilteredIndexedCartesianValueVerticesGrid"/> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public FilteredIndexedCartesianValueVerticesGrid(IndexedCartesianValueVerticesGrid grid)
            : base(grid)
        {
            // Without a selection every row and column of the window is kept, so each entry equals
            // its own position.
            CellIndexX = Enumerable.Range(0, CellIndexCountX).ToArray();
            CellIndexY = Enumerable.Range(0, CellIndexCountY).ToArray();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FilteredIndexedCartesianValueVerticesGrid"/> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="xIndexList">The list of x-indices.</param>
        /// <param name="yIndexList">The list of y-indices.</param>
        public FilteredIndexedCartesianValueVerticesGrid(IndexedCartesianValueVerticesGrid grid, List<int> xIndexList, List<int> yIndexList)
            : base(grid)
        {
            // Indices are local to the window and are taken as ascending; each one starts a block
            // that runs up to the next selected index.
            CellIndexX = xIndexList.ToArray();
            CellIndexY = yIndexList.ToArray();
        }

        /// <summary>
        ///     Gets the number of cells in the grid.
        /// </summary>
        /// <returns>Number of cells in the grid.</returns>
        public override int GetCellCount()
        {
            // One output cell per pair of selected column and selected row.
            return CellIndexX.Length * CellIndexY.Length;
        }

        /// <summary>
        ///     Gets the vertices of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Vertices of the cell with index <paramref name="cellIndex"/>.</returns>
        public override IList<double[]> GetVertices(int cellIndex)
        {
            // A thinned cell spans from its own selected cell up to the cell before the next
            // selected one, so its corners come from two different source cells.
            int cellIndexMinXMinY = GetCartesianValueGridCellIndexMinXMinY(cellIndex);
            int cellIndexMaxXMaxY = GetCartesianValueGridCellIndexMaxXMaxY(cellIndex);
            double minX = ValueVerticesGrid.GetMinVertexX(cellIndexMinXMinY);
            double minY = ValueVerticesGrid.GetMinVertexY(cellIndexMinXMinY);
            double maxX = ValueVerticesGrid.GetMaxVertexX(cellIndexMaxXMaxY);
            double maxY = ValueVerticesGrid.GetMaxVertexY(cellIndexMaxXMaxY);
            // Corners go counter-clockwise from the lower-left; the merging renderer compares
            // corners 1 and 2 against 0 and 3 of the next cell.
            return new List<double[]>
                       {
                           new[] {minX, minY}, new[] {maxX, minY}, new[] {maxX, maxY}, new[] {minX, maxY}
                       };
        }

        /// <summary>
        ///     Gets the value of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Value of the cell with index <paramref name="cellIndex"/>.</returns>
        public override double GetValue(int cellIndex)
        {
            // The value is taken from the block's first cell only, not combined over the block.
            return ValueVerticesGrid.GetValue(GetCartesianValueGridCellIndex(cellIndex));
        }

        /// <summary>
        ///     Gets the vertices points of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        public override IEnumerable<PointF> GetVerticesPoints(int cellIndex)
        {
            IList<double[]> vertices = GetVertices(cellIndex);
            return vertices.Select(vertex => new PointF((float) vertex[0], (float) vertex[1]));
        }

        /// <summary>
        ///     Gets the fill color of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Fill color of the cell with index <paramref name="cellIndex"/>.</returns>
        public override Color GetFillColor(int cellIndex)
        {
            double value = GetValue(cellIndex);
            if (double.IsNaN(value))
            {
                return Color.Transparent;
            }

            return Theme.GetFillColor(value);
        }

        private int GetCartesianValueGridCellIndex(int cellIndex)
        {
            int localIndexX = GetIndexX(cellIndex);
            int localIndexY = GetIndexY(cellIndex);
            return CellIndexOffSet + localIndexX + localIndexY * ValueVerticesGrid.CellCountX;
        }

        private int GetCartesianValueGridCellIndexMinXMinY(int cellIndex)
        {
            return GetCartesianValueGridCellIndex(cellIndex);
        }

        private int GetCartesianValueGridCellIndexMaxXMaxY(int cellIndex)
        {
            int localIndexX;
            int localCellIndexX = cellIndex % CellIndexX.Length;
            // The last selected column stretches to the window's right edge, so no cells are
            // dropped at the end.
            if (localCellIndexX + 1 == CellIndexX.Length)
            {
                localIndexX = CellIndexCountX - 1;
            }
            else
            {
                // Otherwise the block ends one column before the next selected one. Example:
                // selected columns 0, 3, 6 make the block at 0 cover columns 0 to 2.
                localIndexX = CellIndexX[localCellIndexX + 1] - 1;
            }

            int localCellIndexY = cellIndex / CellIndexX.Length;
            int localIndexY;
            // Rows follow the same rule as columns: the last block reaches the top row of the
            // window.
            if (localCellIndexY + 1 == CellIndexY.Length)
            {
                localIndexY = CellIndexCountY - 1;
            }
            else
            {
                localIndexY = CellIndexY[localCellIndexY + 1] - 1;
            }

            return CellIndexOffSet + localIndexX + localIndexY * ValueVerticesGrid.CellCountX;
        }

        private int GetIndexX(int cellIndex) 
        {
            // cellIndex counts over selected columns first, so the position is taken modulo the
            // number of selected columns rather than CellIndexCountX.
            return CellIndexX[cellIndex % CellIndexX.Length];
        }

        private int GetIndexY(int cellIndex) 
        {
            return CellIndexY[cellIndex / CellIndexX.Length];
        }
    }
}
