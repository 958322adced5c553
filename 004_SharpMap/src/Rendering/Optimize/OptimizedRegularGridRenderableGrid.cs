using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Geometries;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    ///     Renderable grid optimized for regular grid coverage rendering.
    /// </summary>
    /// <remarks>
    ///     Contiguous cells with the same fill color are merged.
    /// </remarks>
    internal class OptimizedRegularGridRenderableGrid : IRenderableGrid
    {
        /// <summary>
        /// Each entry is one drawn rectangle, possibly several grid cells merged, paired by
        /// position with fillColorsArray.
        /// </summary>
        private readonly IEnumerable<PointF>[] verticesPointsArray;
        private readonly Color[] fillColorsArray;

        /// <summary>
        ///     Initializes a new instance of the <see cref="OptimizedRegularGridRenderableGrid"/> class.
        /// </summary>
        /// <param name="verticesPoints">The vertices of every cell in the grid.</param>
        /// <param name="fillColors">The fill color of every cell in the grid.</param>
        public OptimizedRegularGridRenderableGrid(IEnumerable<IEnumerable<PointF>> verticesPoints, IEnumerable<Color> fillColors)
        {
            verticesPointsArray = verticesPoints.ToArray();
            fillColorsArray = fillColors.ToArray();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="OptimizedRegularGridRenderableGrid"/> class.
        /// </summary>
        /// <param name="indexedRectilinearValueVerticesGrid">The indexed rectilinear value vertices grid.</param>
        public OptimizedRegularGridRenderableGrid(IIndexedValueGrid indexedRectilinearValueVerticesGrid)
        {
            // A null grid, as GetSubSet returns for an envelope outside the coverage, gives an
            // empty renderable with nothing to draw.
            if (indexedRectilinearValueVerticesGrid == null)
            {
                verticesPointsArray = new IEnumerable<PointF>[0];
                fillColorsArray = new Color[0];
                return;
            }

            var newVerticesPointsList = new List<IEnumerable<PointF>>();
            var newFillColorsList = new List<Color>();

            int numCells = indexedRectilinearValueVerticesGrid.GetCellCount();
            // Transparent as the start value means the first colored cell never merges with the
            // empty start buffer.
            Color previousColor = Color.Transparent;
            var previousVertices = new PointF[4];
            for (int cellIndex = 0; cellIndex < numCells; ++cellIndex)
            {
                Color newFillColor = indexedRectilinearValueVerticesGrid.GetFillColor(cellIndex);
                // Transparent cells are neither drawn nor merged, and they leave the pending
                // rectangle open, so cells on both sides of a gap merge only if their edges still
                // touch.
                if (newFillColor == Color.Transparent)
                {
                    // don't optimize
                    continue;
                }

                PointF[] newVertices = indexedRectilinearValueVerticesGrid.GetVerticesPoints(cellIndex).ToArray();

                // Merge only when the colour matches and the new cell's left edge is exactly the
                // pending rectangle's right edge. Cells in the next row never meet this, so
                // merging runs along one row.
                if (newFillColor == previousColor && 
                    previousVertices[1] == newVertices[0] && previousVertices[2] == newVertices[3])
                {
                    // new region = previous + current region
                    previousVertices[1] = newVertices[1];
                    previousVertices[2] = newVertices[2];
                }
                else
                {
                    // While no coloured cell has been seen, the buffer holds only the placeholder.
                    if (previousColor != Color.Transparent)
                    {
                        // add previous        
                        newVerticesPointsList.Add(previousVertices);
                        newFillColorsList.Add(previousColor);
                    }

                    // The new array becomes the buffer, so later merges change it in place; no
                    // entry already added shares it.
                    previousVertices = newVertices;
                    previousColor = newFillColor;
                }
            }

            // Flush the last pending rectangle, which no later cell can push out; it stays
            // Transparent only if no cell had a colour.
            if (previousColor != Color.Transparent)
            {
                newVerticesPointsList.Add(previousVertices);
                newFillColorsList.Add(previousColor);
            }

            verticesPointsArray = newVerticesPointsList.ToArray();
            fillColorsArray = newFillColorsList.ToArray();
        }

        /// <summary>
        ///     Gets the vertices of this grid.
        /// </summary>
        /// <remarks>
        ///     Because grid vertices are not properly defined in this case, no vertices are provided.
        /// </remarks>
        /// <returns>The vertices of this grid.</returns>
        public IList<Coordinate> Vertices { get; private set; }

        /// <summary>
        ///     Gets the number of edges of this grid.
        /// </summary>
        /// <remarks>
        ///     Because grid edges are not properly defined in this case, no edges are counted.
        /// </remarks>
        public int NumEdges { get; private set; }

        /// <summary>
        ///     Gets the vertex connected to the tail of an edge.
        /// </summary>
        /// <param name="edgeIndex">Index of the edge.</param>
        /// <returns>Vertex from index.</returns>
        /// <remarks>
        ///     Because grid edges are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public int GetVertexFromIndexForEdge(int edgeIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets the index of the vertex connected to the head of an edge.
        /// </summary>
        /// <param name="edgeIndex">Index of the edge.</param>
        /// <returns>Index of the vertex.</returns>
        /// <remarks>
        ///     Because grid edges are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public int GetVertexToIndexForEdge(int edgeIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets a Boolean value representing if an edge is blocked.
        /// </summary>
        /// <param name="edgeIndex">Index of the edge.</param>
        /// <returns>A Boolean value representing if the edge with the index is blocked.</returns>
        /// <remarks>
        ///     Because grid edges are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public bool IsEdgeBlocked(int edgeIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets the number of cells in this grid.
        /// </summary>
        /// <returns>Number of cells in the grid.</returns>
        public int NumCells
        {
            get
            {
                // Counts merged rectangles, which can be fewer than the source grid's cells.
                return verticesPointsArray.Length;
            }
        }

        /// <summary>
        ///     Gets the center position for a cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>The center position for the cell with the given index.</returns>
        /// <remarks>
        ///     Because grid cells are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public Coordinate GetCellCenter(int cellIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets a list of cell indices for a certain vertex index.
        /// </summary>
        /// <param name="vertexIndex">Index of the vertex.</param>
        /// <returns>A list of indices for the cells with the given vertex index.</returns>
        /// <remarks>
        ///     Because grid vertices or cells are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public IList<int> GetCellIndicesForVertex(int vertexIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets a list of vertex indices for a certain cell index.
        /// </summary>
        /// <param name="cellIndex">Index of the vertex.</param>
        /// <returns>A list of indices for the vertices with the given cell index.</returns>
        /// <remarks>
        ///     Because grid vertices or cells are not properly defined in this case, an 
        ///     <see cref="System.NotSupportedException"/> is thrown.
        /// </remarks>
        /// <exception cref="System.NotSupportedException"></exception>
        public IList<int> GetVertexIndicesForCell(int cellIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        ///     Gets the polygons of a cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Polygons of the cell with pondex <paramref name="cellIndex"/>.</returns>
        public IEnumerable<PointF> GetVerticesPoints(int cellIndex)
        {
            return verticesPointsArray[cellIndex];
        }

        /// <summary>
        ///     Gets the fill color of the cell with a certain index.
        /// </summary>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <returns>Fill color of the cell with index <paramref name="cellIndex"/>.</returns>
        public Color GetFillColor(int cellIndex)
        {
            return fillColorsArray[cellIndex];
        }
    }
}
