using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Api;
using DelftTools.Utils;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    ///     Monotone grid that wraps a regular grid.
    /// </summary>
    internal class IndexedCartesianValueVerticesGrid : IIndexedValueGrid
    {
        private readonly double cellMinX;
        private readonly double cellMinY;

        protected readonly ITheme Theme;

        /// <summary>
        ///     Initializes a new instance of the <see cref="IndexedCartesianValueVerticesGrid"/> class.
        /// </summary>
        /// <param name="regularGridCoverage">The regular grid coverage.</param>
        /// <param name="values">
        ///     For every coverage value, there is one value in de list of values. In case the coverage has 
        ///     more values, a single cell will get multiple values.
        /// </param>
        /// <param name="theme">The theme.</param>
        public IndexedCartesianValueVerticesGrid(IRegularGridCoverage regularGridCoverage, IList<double> values, ITheme theme)
        {
            // The full coverage starts at cell 0 and spans every column and row.
            CellIndexOffSet = 0;
            CellIndexCountX = regularGridCoverage.SizeX;
            CellIndexCountY = regularGridCoverage.SizeY;

            ValueVerticesGrid = new CartesianValueVerticesGrid(regularGridCoverage, values, theme);
            Theme = theme;

            // derived properties
            CellSizeX = ValueVerticesGrid.CellSizeX;
            CellSizeY = ValueVerticesGrid.CellSizeY;
            MinX = ValueVerticesGrid.MinX;
            MinY = ValueVerticesGrid.MinY;
            MaxX = ValueVerticesGrid.MaxX;
            MaxY = ValueVerticesGrid.MaxY;

            // derived fields
            cellMinX = MinX + 0.5 * CellSizeX;
            cellMinY = MinY + 0.5 * CellSizeY;
        }


        /// <summary>
        /// Copies the window and shares the same ValueVerticesGrid and Theme; only the index
        /// bookkeeping is duplicated.
        /// </summary>
        protected IndexedCartesianValueVerticesGrid(IndexedCartesianValueVerticesGrid grid)
            : this(
                grid.CellIndexOffSet, grid.CellIndexCountX, grid.CellIndexCountY, grid.ValueVerticesGrid, grid.Theme)
        {
        }

        private IndexedCartesianValueVerticesGrid(int cellIndexOffSet, int cellIndexCountX, int cellIndexCountY,
                                                  CartesianValueVerticesGrid cartesianValueVerticesGrid, ITheme theme)
        {
            CellIndexOffSet = cellIndexOffSet;
            CellIndexCountX = cellIndexCountX;
            CellIndexCountY = cellIndexCountY;
            ValueVerticesGrid = cartesianValueVerticesGrid;
            Theme = theme;

            // derived properties
            CellSizeX = ValueVerticesGrid.CellSizeX;
            CellSizeY = ValueVerticesGrid.CellSizeY;
            // CellIndexOffSet is a flat index into the full grid; split it into column and row to
            // place this subset's corner. Example: CellCountX 10, offset 23 gives column 3, row 2.
            int indexX = CellIndexOffSet % ValueVerticesGrid.CellCountX;
            int indexY = CellIndexOffSet / ValueVerticesGrid.CellCountX;
            MinX = ValueVerticesGrid.MinX + indexX * CellSizeX;
            MinY = ValueVerticesGrid.MinY + indexY * CellSizeY;
            // Bounds cover whole cells only, so MaxX - MinX is always CellIndexCountX times
            // CellSizeX.
            MaxX = MinX + CellIndexCountX * CellSizeX;
            MaxY = MinY + CellIndexCountY * CellSizeY;

            // derived fields
            cellMinX = MinX + 0.5 * CellSizeX;
            cellMinY = MinY + 0.5 * CellSizeY;
        }

        /// <summary>
        ///     Gets the cell index offset in the <see cref="ValueVerticesGrid"/>.
        /// </summary>
        public int CellIndexOffSet { get; private set; }

        /// <summary>
        ///     Gets the number of cells in the X-direction.
        /// </summary>
        public int CellIndexCountX { get; private set; }

        /// <summary>
        ///     Gets the number of cells in the Y-direction.
        /// </summary>
        public int CellIndexCountY { get; private set; }

        /// <summary>
        ///     Gets the minimum x-coordinate of this grid.
        /// </summary>
        public double MinX { get; private set; }

        /// <summary>
        ///     Gets the minimum y-coordinate of this grid.
        /// </summary>
        public double MinY { get; private set; }

        /// <summary>
        ///     Gets the maximum x-coordinate of this grid.
        /// </summary>
        public double MaxX { get; private set; }

        /// <summary>
        ///     Gets the maximum y-coordinate of this grid.
        /// </summary>
        public double MaxY { get; private set; }

        /// <summary>
        ///     Gets the cell size in the x-direction.
        /// </summary>
        public double CellSizeX { get; private set; }

        /// <summary>
        ///     Gets the cell size in the y-direction.
        /// </summary>
        public double CellSizeY { get; private set; }

        /// <summary>
        ///     Gets the value vertices grid.
        /// </summary>
        public CartesianValueVerticesGrid ValueVerticesGrid { get; private set; }

        /// <summary>
        ///     Gets the vertices of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Vertices of the cell with index <paramref name="cellIndex"/>.</returns>
        public virtual IList<double[]> GetVertices(int cellIndex)
        {
            // The local index maps through the offset into the full grid, as in GetValue.
            return ValueVerticesGrid.GetVertices(GetCartesianValueVerticesGridIndex(cellIndex));
        }

        /// <summary>
        ///     Gets the number of cells in the grid.
        /// </summary>
        /// <returns>Number of cells in the grid.</returns>
        public virtual int GetCellCount()
        {
            // Counts only the cells inside this window, not the whole coverage.
            return CellIndexCountX * CellIndexCountY;
        }

        /// <summary>
        ///     Gets the value of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Value of the cell with index <paramref name="cellIndex"/>.</returns>
        public virtual double GetValue(int cellIndex)
        {
            return ValueVerticesGrid.GetValue(GetCartesianValueVerticesGridIndex(cellIndex));
        }

        /// <summary>
        ///     Gets the vertices of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Vertices of the cell with index <paramref name="cellIndex"/>.</returns>
        public virtual IEnumerable<PointF> GetVerticesPoints(int cellIndex)
        {
            IList<double[]> vertices = GetVertices(cellIndex);
            return vertices.Select(vertex => new PointF((float)vertex[0], (float)vertex[1]));
        }

        /// <summary>
        ///     Gets the fill color of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Fill color of the cell with index <paramref name="cellIndex"/>.</returns>
        /// <remarks>First, it is determined if the cell has a fill color. Therefore
        /// <see cref="GetValue"/> is used. <see cref="Color.Transparent"/> represents
        /// no value (NaN). If the cell does have a value, the corresponding fill color is returned.
        /// </remarks>
        public virtual Color GetFillColor(int cellIndex)
        {
            // NaN marks a cell with no value; it is drawn transparent so the renderer skips it.
            double value = GetValue(cellIndex);
            if (double.IsNaN(value))
            {
                return Color.Transparent;
            }

            return Theme.GetFillColor(GetValue(cellIndex));
        }

        /// <summary>
        ///     Gets the sub set of this grid with coordinate range that includes at least the <paramref name="envelope"/>.
        /// </summary>
        /// <param name="envelope">Envelope for the sub set.</param>
        /// <returns>The sub set if the envelope fits, <c>null</c> otherwise.</returns>
        public IndexedCartesianValueVerticesGrid GetSubSet(Envelope envelope)
        {
            // A null envelope or one wholly outside this grid's bounds yields no subset; callers
            // have to handle null.
            if (envelope.IsNull || envelope.MaxX < MinX || envelope.MaxY < MinY || envelope.MinX > MaxX || envelope.MinY > MaxY)
            {
                return null;
            }

            // Round the envelope's left edge up to the first cell whose center lies at or right of
            // it. Example: cellMinX 0.5, CellSizeX 1, envelope.MinX 2.2 gives ceil(1.7) = 2,
            // center 2.5.
            int cellMinIndexX = Convert.ToInt32(Math.Ceiling((envelope.MinX - cellMinX) / CellSizeX));
            if (cellMinIndexX >= CellIndexCountX)
            {
                return null;
            }

            if (cellMinIndexX < 0)
            {
                cellMinIndexX = 0;
            }

            // After clamping to 0, the first selected center may still lie right of the envelope;
            // then no cell center falls inside it.
            if (GetCellX(cellMinIndexX, 0) > envelope.MaxX)
            {
                return null;
            }

            int cellMinIndexY = Convert.ToInt32(Math.Ceiling((envelope.MinY - cellMinY) / CellSizeY));
            if (cellMinIndexY >= CellIndexCountY)
            {
                return null;
            }

            if (cellMinIndexY < 0)
            {
                cellMinIndexY = 0;
            }

            if (GetCellY(0, cellMinIndexY) > envelope.MaxY)
            {
                return null;
            }

            // Round down to the last cell whose center lies at or left of the envelope's right
            // edge. Example: cellMinX 0.5, CellSizeX 1, envelope.MaxX 4.9 gives floor(4.4) = 4,
            // center 4.5.
            int cellMaxIndexX = Convert.ToInt32(Math.Floor((envelope.MaxX - cellMinX) / CellSizeX));
            if (cellMaxIndexX >= CellIndexCountX)
            {
                cellMaxIndexX = CellIndexCountX - 1;
            }

            // After clamping to the last cell, that cell's center may still lie left of the
            // envelope; then no center is covered.
            if (GetCellX(cellMaxIndexX, 0) < envelope.MinX)
            {
                return null;
            }

            int cellMaxIndexY = Convert.ToInt32(Math.Floor((envelope.MaxY - cellMinY) / CellSizeY));
            if (cellMaxIndexY >= CellIndexCountY)
            {
                cellMaxIndexY = CellIndexCountY - 1;
            }

            if (GetCellY(0, cellMaxIndexY) < envelope.MinY)
            {
                return null;
            }

            // A narrow envelope between two centers gives a min index above the max index, so no
            // whole cell is selected.
            if (cellMinIndexX > cellMaxIndexX || cellMinIndexY > cellMaxIndexY)
            {
                return null;
            }

            // Offsets are added in the full grid's cell numbering, so a subset of a subset still
            // points into the same ValueVerticesGrid rows. The row stride is always the full
            // grid's CellCountX, not this grid's CellIndexCountX.
            return new IndexedCartesianValueVerticesGrid(
                CellIndexOffSet + cellMinIndexX + cellMinIndexY * ValueVerticesGrid.CellCountX, cellMaxIndexX - cellMinIndexX + 1,
                cellMaxIndexY - cellMinIndexY + 1, ValueVerticesGrid, Theme);
        }

        private double GetCellX(int indexX, int indexY)
        {
            return cellMinX + indexX * CellSizeX;
        }

        private double GetCellY(int indexX, int indexY)
        {
            return cellMinY + indexY * CellSizeY;
        }

        private double GetCellX(int cellIndex)
        {
            return GetCellX(GetIndexX(cellIndex), 0);
        }

        private double GetCellY(int cellIndex)
        {
            return GetCellY(0, GetIndexY(cellIndex));
        }

        private int GetIndexX(int cellIndex)
        {
            return cellIndex % CellIndexCountX;
        }

        private int GetIndexY(int cellIndex)
        {
            return cellIndex / CellIndexCountX;
        }

        /// <summary>
        /// Local index runs row by row over CellIndexCountX columns, then is mapped into the full
        /// grid. Example: offset 23, CellIndexCountX 4, CellCountX 10, local 5 gives 23 + 1 + 1*10
        /// = 34.
        /// </summary>
        private int GetCartesianValueVerticesGridIndex(int cellIndex)
        {
            return CellIndexOffSet + GetIndexX(cellIndex) + GetIndexY(cellIndex) * ValueVerticesGrid.CellCountX;
        }
    }
}
