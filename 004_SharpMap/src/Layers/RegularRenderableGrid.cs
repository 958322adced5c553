using System;
using System.Collections.Generic;
using System.Linq;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    /// <summary>
    /// See <see cref="IRenderableGrid"/>
    /// </summary>
    public class RegularRenderableGrid : IRenderableGrid
    {
        /// <summary>
        /// Cell-centre coordinates along each axis, copied from the coverage; corner points are
        /// derived from them.
        /// </summary>
        private readonly double[] x;
        private readonly double[] y;
        private readonly int sizeX;
        private readonly int sizeY;

        /// <summary>
        /// Creates an instance of a <see cref="IRenderableGrid"/>
        /// </summary>
        /// <param name="coverage"><see cref="IRegularGridCoverage"/>, that provides base information for the <see cref="RegularRenderableGrid"/></param>
        public RegularRenderableGrid(IRegularGridCoverage coverage)
        {
            x = coverage.X.Values.ToArray();
            y = coverage.Y.Values.ToArray();

            // Vertex counts per axis: one more corner than cells along each direction.
            sizeX = coverage.SizeX + 1;
            sizeY = coverage.SizeY + 1;

            if (sizeX > 1 && sizeY > 1)
            {
                // Vertices are stored row by row. Index = row * sizeX + column, with rows
                // following y and columns following x.
                Vertices = new List<Coordinate>(sizeX * sizeY);

                for (int i = 0; i < sizeY; i++)
                {
                    double vy = GetVertex(y, i, coverage.DeltaY);
                    for (int j = 0; j < sizeX; j++)
                    {
                        Vertices.Add(new Coordinate(GetVertex(x, j, coverage.DeltaX), vy));
                    }
                }
            }
            else
            {
                Vertices = new List<Coordinate>();
            }
        }

        /// <summary>
        /// Corner between neighbouring centres: the midpoint inside the axis, half a spacing beyond
        /// the ends. For z = {0, 10, 20}, i = 0..3 gives -5, 5, 15, 25. An axis of one value takes
        /// its spacing from delta.
        /// </summary>
        private static double GetVertex(double[] z, int i, double delta)
        {
            if (i == 0)
            {
                return z[0] - 0.5 * (z.Length > 1 ? z[1] - z[0] : delta);
            } else if (i == z.Length)
            {
                return z[i - 1] + 0.5 * (z.Length > 1 ? z[i - 1] - z[i - 2] : delta);
            } else
            {
                return z[i] - 0.5 * (z[i] - z[i - 1]);
            }
        }

        #region IRenderableGrid Members

        /// <summary>
        /// <see cref="IRenderableGrid.Vertices"/>
        /// </summary>
        public IList<Coordinate> Vertices { get; private set; }

        /// <summary>
        /// <see cref="IRenderableGrid.NumEdges"/>
        /// </summary>
        public int NumEdges { get { return 2*sizeX*sizeY - sizeX - sizeY; } }

        /// <summary>
        /// <see cref="IRenderableGrid.GetVertexFromIndexForEdge"/>
        /// </summary>
        /// <param name="edgeIndex"></param>
        /// <returns></returns>
        public int GetVertexFromIndexForEdge(int edgeIndex)
        {
            // Edges come in blocks of 2 * sizeX - 1 per vertex row. For sizeX = 3, blocks are 5
            // long, so edge 7 gives row 1, position 2.
            int row = edgeIndex / (2 * sizeX - 1);
            int col = edgeIndex - row * (2 * sizeX - 1);

            // Past the x.Length horizontal edges, position col is the vertical edge from vertex
            // col - x.Length.
            return row * sizeX + (col < x.Length ? col : col - x.Length);
        }

        /// <summary>
        /// <see cref="IRenderableGrid.GetVertexToIndexForEdge"/>
        /// </summary>
        /// <param name="edgeIndex"></param>
        /// <returns></returns>
        public int GetVertexToIndexForEdge(int edgeIndex)
        {
            int row = edgeIndex / (2 * sizeX - 1);
            int col = edgeIndex - row * (2 * sizeX - 1);
        
            // The first x.Length positions of a block join a vertex to its right-hand neighbour.
            // The rest join it to the vertex one row up.
            if (col < x.Length)       // Horisontal edge
            {
                return row * sizeX + col + 1;
            } else                       // Vertical edge
            {
                return (row + 1) * sizeX + col - x.Length;
            }
        }
        

        /// <summary>
        /// Is specified index of an edge is within the grid boundaries.
        /// Always returns <c>false</c>, because regular grid contains no edges, that is not within it's boundaries
        /// </summary>
        /// <param name="edgeIndex">Index of an edge</param>
        /// <returns>Returns <c>false</c></returns>
        public bool IsEdgeBlocked(int edgeIndex)
        {
            return false;
        }

        /// <summary>
        /// <see cref="IRenderableGrid.NumCells"/>
        /// </summary>
        public int NumCells { get { return x.Length * y.Length; } }

        /// <summary>
        /// <see cref="IRenderableGrid.GetCellCenter"/>
        /// </summary>
        public Coordinate GetCellCenter(int cellIndex)
        {
            // i   := cell_no / nx
            // j   := cell_no - i * nx
            // xrt := xg[j]
            // yrt := yg[i]
            // return_cell_center := (xrt, yrt)
             
                int i = cellIndex / x.Length;
                // Cells are numbered row by row with x.Length per row, and the centre is the
                // coverage value itself. For x.Length = 4, cell 9 is row 2, column 1.
                int j = cellIndex - i * x.Length;
                return new Coordinate(x[j], y[i]);  
        }

        /// <summary>
        /// <see cref="IRenderableGrid.GetCellIndicesForVertex"/>
        /// </summary>
        public IList<int> GetCellIndicesForVertex(int vertexIndex)
        {
            // Vertex rows hold one more entry than cell rows, so the cell whose lower-left corner
            // is this vertex has index vertexIndex - i.
            int i = vertexIndex / sizeX;
            int j = vertexIndex - i * sizeX;

            var cellIndices = new List<int>();

            // Cells in the row below: stepping back sizeX vertices and subtracting i lands on cell
            // (i - 1, j - 1) and its right neighbour.
            if (i > 0)
            {
                if (j > 0) 
                    cellIndices.Add(vertexIndex - sizeX - i);
                if (j < sizeX - 1)
                    cellIndices.Add(vertexIndex - sizeX - i + 1);
            }

            if (i < sizeY - 1)
            {
                if (j < x.Length) 
                    cellIndices.Add(vertexIndex - i);
                if (j > 0)
                    cellIndices.Add(vertexIndex - i - 1);
            }

            return cellIndices;

        }

        /// <summary>
        /// <see cref="IRenderableGrid.GetVertexIndicesForCell"/>
        /// </summary>
        public IList<int> GetVertexIndicesForCell(int cellIndex)
        {
            int i = cellIndex / x.Length;

            // Corners in order lower-left, lower-right, upper-right, upper-left. For x.Length = 2
            // and sizeX = 3, cell 3 gives 4, 5, 8, 7.
            return new[]
            {
                cellIndex + i,
                cellIndex + i + 1,
                cellIndex + i + sizeX + 1,
                cellIndex + i + sizeX
            };
        }

        #endregion
    }
}
