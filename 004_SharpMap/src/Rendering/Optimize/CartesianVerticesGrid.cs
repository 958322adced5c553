using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using SharpMap.Api;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    /// A regular, axis-aligned grid of CellCountX by CellCountY cells, numbered row by row from the
    /// lower left (row 0 at MinY): the cells of a regular grid coverage, or the pixels of a map's view.
    /// </summary>
    internal class CartesianVerticesGrid
    {
        /// <summary>The map's view, a cell per pixel.</summary>
        public CartesianVerticesGrid(IMap map)
            : this(map.Envelope.MinX, map.Envelope.MinY, map.PixelWidth, map.PixelHeight, map.Size.Width, map.Size.Height)
        {
        }

        /// <summary>The coverage's cells; X and Y hold their centres.</summary>
        public CartesianVerticesGrid(IRegularGridCoverage coverage)
            : this(coverage.X.Values[0] - coverage.DeltaX / 2, coverage.Y.Values[0] - coverage.DeltaY / 2,
                   coverage.DeltaX, coverage.DeltaY, coverage.SizeX, coverage.SizeY)
        {
        }

        private CartesianVerticesGrid(double minX, double minY, double cellSizeX, double cellSizeY, int cellCountX, int cellCountY)
        {
            MinX = minX;
            MinY = minY;
            CellSizeX = cellSizeX;
            CellSizeY = cellSizeY;
            CellCountX = cellCountX;
            CellCountY = cellCountY;
            MaxX = MinX + CellCountX * CellSizeX;
            MaxY = MinY + CellCountY * CellSizeY;
        }

        public double MinX { get; private set; }

        public double MinY { get; private set; }

        public double MaxX { get; private set; }

        public double MaxY { get; private set; }

        public double CellSizeX { get; private set; }

        public double CellSizeY { get; private set; }

        public int CellCountX { get; private set; }

        public int CellCountY { get; private set; }

        public IEnumerable<double> GetVerticesX()
        {
            return Enumerable.Range(0, CellCountX + 1).Select(i => MinX + i * CellSizeX);
        }

        public IEnumerable<double> GetVerticesY()
        {
            return Enumerable.Range(0, CellCountY + 1).Select(i => MinY + i * CellSizeY);
        }

        public double[] GetCenter()
        {
            return new[] { (MinX + MaxX) / 2, (MinY + MaxY) / 2 };
        }

        public double[] GetCellCenter(int cellIndex)
        {
            return new[] { GetMinVertexX(cellIndex) + CellSizeX / 2, GetMinVertexY(cellIndex) + CellSizeY / 2 };
        }

        public double GetMinVertexX(int cellIndex)
        {
            return MinX + cellIndex % CellCountX * CellSizeX;
        }

        public double GetMinVertexY(int cellIndex)
        {
            return MinY + cellIndex / CellCountX * CellSizeY;
        }

        public double GetMaxVertexX(int cellIndex)
        {
            return GetMinVertexX(cellIndex) + CellSizeX;
        }

        public double GetMaxVertexY(int cellIndex)
        {
            return GetMinVertexY(cellIndex) + CellSizeY;
        }

        /// <summary>The four corners, anticlockwise from the lower left.</summary>
        public List<double[]> GetVertices(int cellIndex)
        {
            double minX = GetMinVertexX(cellIndex), minY = GetMinVertexY(cellIndex);
            double maxX = minX + CellSizeX, maxY = minY + CellSizeY;
            return new List<double[]> { new[] { minX, minY }, new[] { maxX, minY }, new[] { maxX, maxY }, new[] { minX, maxY } };
        }

        public PointF[] GetVerticesAsPointFArray(int cellIndex)
        {
            return GetVertices(cellIndex).Select(v => new PointF((float)v[0], (float)v[1])).ToArray();
        }

        /// <summary>The cell that holds the point, or null outside the grid.</summary>
        public int? GetCellIndex(double[] point)
        {
            var indexX = (int)Math.Floor((point[0] - MinX) / CellSizeX);
            var indexY = (int)Math.Floor((point[1] - MinY) / CellSizeY);
            if (indexX < 0 || indexX >= CellCountX || indexY < 0 || indexY >= CellCountY)
            {
                return null;
            }
            return indexX + indexY * CellCountX;
        }

        /// <summary>
        /// The cells whose centre lies inside the polygon, row by row. A boundary that does not
        /// hold the inside point is taken as the outside of the grid, and gives every cell.
        /// </summary>
        public IEnumerable<int> GetIntersectionCellIndices(IList<double[]> boundary, double[] insidePoint)
        {
            if (!IsInside(boundary, insidePoint[0], insidePoint[1]))
            {
                return Enumerable.Range(0, CellCountX * CellCountY);
            }
            return Enumerable.Range(0, CellCountX * CellCountY).Where(cell =>
            {
                var center = GetCellCenter(cell);
                return IsInside(boundary, center[0], center[1]);
            });
        }

        private static bool IsInside(IList<double[]> polygon, double x, double y)
        {
            var inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                if ((polygon[i][1] > y) != (polygon[j][1] > y) &&
                    x < (polygon[j][0] - polygon[i][0]) * (y - polygon[i][1]) / (polygon[j][1] - polygon[i][1]) + polygon[i][0])
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
