/*
 * Turns a coverage into lists of vertices, edges and cells that a renderer can walk by index.
 * Create picks an adaptor for the coverage type, and the constructor reads every vertex through it
 * once. The constructor keeps the vertices whose X and Y are not both NaN and maps each grid
 * position to a compact vertex index. BuildCellsAndEdges then uses that map to link neighbouring
 * vertices into edges and full quadrilaterals into cells. A vertex-to-cells lookup is built on the
 * first query and reused afterwards.
 */
using System;
using System.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    public class CurvilinearRenderableGrid : IRenderableGrid
    {
        /// <summary>
        /// Creates <see cref="CurvilinearRenderableGrid"/> from coverage
        /// </summary>
        /// <param name="coverage">E.g. <see cref="IDiscreteGridPointCoverage"/> or 
        /// <see cref="IRegularGridCoverage"/>.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"><paramref name="coverage"/> type
        /// is not supported for rendering.</exception>
        public static CurvilinearRenderableGrid Create(ICoverage coverage, bool valuesAtVertices = false)
        {
            // A null coverage gives a null grid rather than an exception.
            if (coverage == null)
            {
                return null;
            }

            // The discrete case is tested first, so a coverage that implements both interfaces
            // uses the discrete adaptor; valuesAtVertices only affects the regular grid adaptor.
            var dgpc = coverage as IDiscreteGridPointCoverage;
            if (dgpc != null)
            {
                return new CurvilinearRenderableGrid(new DiscreteRenderableGridAdaptor(dgpc));
            }
            var rgc = coverage as IRegularGridCoverage;
            if (rgc != null)
            {
                return new CurvilinearRenderableGrid(new RegularRenderableGridAdaptor(rgc, valuesAtVertices));
            }
            throw new ArgumentException(string.Format(
                "Coverage type {0} cannot be converted to renderable grid", coverage.GetType()));
        }

        private readonly IList<CurvilinearCell> cells = new List<CurvilinearCell>();
        private readonly IList<CurvilinearEdge> edges = new List<CurvilinearEdge>();
        private readonly IList<Coordinate> vertices = new List<Coordinate>();
        private readonly IList<int> vertexIndices = new List<int>(); 

        /// <summary>
        /// Creates a new grid from a coverage
        /// </summary>
        private CurvilinearRenderableGrid(ICurvilinearRenderableGridAdaptor grid)
        {
            int index = 0;
            int vertexIndex = 0;

            // Other code that locks the same adaptor object cannot run its locked section while
            // the vertices and cells are read.
            lock (grid)
            {
                // Maps each grid position to its position in vertices, or to -1 where the vertex
                // was dropped.
                var indexMap = new int[grid.NumberOfCellsX, grid.NumberOfCellsY];
                for (int i = 0; i < grid.NumberOfCellsX; i++)
                {
                    for (int j = 0; j < grid.NumberOfCellsY; j++)
                    {
                        double x = grid.GetVertexX(i, j);
                        double y = grid.GetVertexY(i, j);

                        // Incremented before the NaN test, so vertexIndex - 1 is the position in
                        // the full scan, i * NumberOfCellsY + j; with NumberOfCellsY = 3, position
                        // (1, 2) records 5 even if earlier vertices were dropped.
                        vertexIndex++;
                        if (double.IsNaN(x) && double.IsNaN(y))
                        {
                            indexMap[i, j] = -1;
                            continue;
                        }
                        vertices.Add(new Coordinate(x, y));
                        vertexIndices.Add(vertexIndex - 1);
                        indexMap[i, j] = index++;
                    }
                }

                BuildCellsAndEdges(indexMap, grid);
                // Leaves the lookup empty so the first GetCellIndicesForVertex builds it from the
                // finished cells.
                cellLookupByVertex = null;
            }
        }

        private void BuildCellsAndEdges(int[,] indexMap, ICurvilinearRenderableGridAdaptor grid)
        {
            for (int i = 0; i < grid.NumberOfCellsX; i++)
            {
                for (int j = 0; j < grid.NumberOfCellsY; j++)
                {
                    double topLeftX = grid.GetVertexX(i, j);
                    double topLeftY = grid.GetVertexY(i, j);
                    // No edges or cells start from a dropped vertex.
                    if (double.IsNaN(topLeftX) && double.IsNaN(topLeftY))
                    {
                        continue;
                    }

                    // The last column has no east neighbour and the last row no south neighbour,
                    // so an NX by NY grid yields at most (NX - 1) * (NY - 1) cells.
                    bool hasEastEdge = i != grid.NumberOfCellsX - 1;
                    bool hasSouthEdge = j != grid.NumberOfCellsY - 1;

                    double topRightX = hasEastEdge ? grid.GetVertexX(i + 1, j) : double.NaN;
                    double topRightY = hasEastEdge ? grid.GetVertexY(i + 1, j) : double.NaN;
                    // A neighbour counts as present unless both its X and Y are NaN, which matches
                    // the test used when vertices were added to indexMap.
                    bool hasTopRightVertex = !double.IsNaN(topRightX) || !double.IsNaN(topRightY);

                    double bottomLeftX = hasSouthEdge ? grid.GetVertexX(i, j + 1) : double.NaN;
                    double bottomLeftY = hasSouthEdge ? grid.GetVertexY(i, j + 1) : double.NaN;
                    bool hasBottomLeftVertex = !double.IsNaN(bottomLeftX) || !double.IsNaN(bottomLeftY);

                    double bottomRightX = hasEastEdge && hasSouthEdge ? grid.GetVertexX(i + 1, j + 1) : double.NaN;
                    double bottomRightY = hasEastEdge && hasSouthEdge ? grid.GetVertexY(i + 1, j + 1) : double.NaN;
                    bool hasBottomRightVertex = !double.IsNaN(bottomRightX) || !double.IsNaN(bottomRightY);

                    #region Add cell edges

                    // Each vertex adds at most its east and south edges, so every edge between
                    // neighbours is added once.
                    if (hasTopRightVertex)
                    {
                        edges.Add(new CurvilinearEdge(indexMap[i, j], indexMap[i + 1, j]));
                    }

                    if (hasBottomLeftVertex)
                    {
                        edges.Add(new CurvilinearEdge(indexMap[i, j], indexMap[i, j + 1]));
                    }
                    
                    #endregion

                    // A cell needs all four corners; a missing corner still leaves the edges added
                    // above.
                    if (!hasTopRightVertex || !hasBottomLeftVertex || !hasBottomRightVertex)
                    {
                        continue;
                    }

                    // Corners run top-left, top-right, bottom-right, bottom-left, so the indices
                    // trace the quadrilateral's outline in order.
                    var cellVertexIndices = new[]
                               {
                                   indexMap[i, j], 
                                   indexMap[i + 1, j], 
                                   indexMap[i + 1, j + 1], 
                                   indexMap[i, j + 1]
                               };
                    // The center is the mean of the four corners: (0,0), (2,0), (0,2) and (2,2)
                    // give (1,1).
                    double cx = (topLeftX + topRightX + bottomLeftX + bottomRightX)/4d;
                    double cy = (topLeftY + topRightY + bottomLeftY + bottomRightY)/4d;
                    cells.Add(new CurvilinearCell(cellVertexIndices, new Coordinate(cx, cy)));
                }
            }
        }

        public int NumEdges
        {
            get { return edges.Count; }
        }

        public IList<Coordinate> Vertices
        {
            get { return vertices; }
        }


        public IList<int> VertexIndices
        {
            // One entry per kept vertex, in the same order as Vertices, holding that vertex's
            // position in the full grid scan.
            get { return vertexIndices; }
        }


        public int GetVertexFromIndexForEdge(int edgeIndex)
        {
            return edges[edgeIndex].VertexFromIndex;
        }

        public int GetVertexToIndexForEdge(int edgeIndex)
        {
            return edges[edgeIndex].VertexToIndex;
        }

        /// <summary>
        /// No edge is ever reported as blocked.
        /// </summary>
        public bool IsEdgeBlocked(int edgeIndex)
        {
            return false;
        }

        public int NumCells
        {
            get { return cells.Count; }
        }

        public Coordinate GetCellCenter(int cellIndex)
        {
            return cells[cellIndex].CellCenter;
        }

        /// <summary>
        /// Indexed by position in vertices; each entry lists the cells that use that vertex, or is
        /// null if none does.
        /// </summary>
        private IList<int>[] cellLookupByVertex;

        public IList<int> GetCellIndicesForVertex(int vertexIndex)
        {
            // The lookup is built once; cells do not change after construction.
            if (cellLookupByVertex == null)
            {
                cellLookupByVertex = BuildCellLookupByVertex();
            }

            IList<int> indices = cellLookupByVertex[vertexIndex];
            if (indices == null)
            {
                // A vertex used by no cell gets an empty list instead of null.
                indices = new int[0];
            }
            return indices;
        }

        private IList<int>[] BuildCellLookupByVertex()
        {
            // Sized to the vertex count because cell corners hold indices into vertices, not
            // full-scan positions.
            var cellLookupByVertex = new IList<int>[vertices.Count];
            for (int i = 0; i < cells.Count; i++)
            {
                int[] cv = cells[i].VertexIndices;
                for (int j = 0; j < cv.Length; j++)
                {
                    int vi = cv[j];
                    if (cellLookupByVertex[vi] == null)
                    {
                        // A vertex shared by four neighbouring cells ends up with four entries, in
                        // ascending cell order.
                        cellLookupByVertex[vi] = new List<int> { i };
                    }
                    else
                    {
                        cellLookupByVertex[vi].Add(i);
                    }
                }
            }
            return cellLookupByVertex;
        }

        public IList<int> GetVertexIndicesForCell(int cellIndex)
        {
            return cells[cellIndex].VertexIndices;
        }
    }
}
