/*
 * Stores an unstructured grid as plain lists that refer to one another by index: edges and cells
 * name vertex indices, and flow links name cell indices and hold an Edge. Lookups scan these lists
 * one by one, and the nearest-element searches all go through IndexOfNearest. The vertex-to-cell
 * map is built on first use and then kept, so it should be read only once Vertices and Cells are
 * filled. Setting the coordinate system raises CoordinateSystemChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Grids
{
    /// <summary>
    /// A grid of vertices, edges between two vertices, cells around vertices (listed in order around
    /// the cell) and flow links between the cells on either side of an edge.
    /// </summary>
    public class UnstructuredGrid
    {
        private ICoordinateSystem coordinateSystem;
        /// <summary>
        /// Filled by VertexToCellIndices on its first read; nothing here clears it, so it keeps the
        /// cells present at that moment.
        /// </summary>
        private IDictionary<int, IList<int>> vertexToCellIndices;

        public UnstructuredGrid()
        {
            Vertices = new List<Coordinate>();
            Edges = new List<Edge>();
            Cells = new List<Cell>();
            FlowLinks = new List<FlowLink>();
        }

        public IList<Coordinate> Vertices { get; set; }

        public IList<Edge> Edges { get; set; }

        public IList<Cell> Cells { get; set; }

        public IList<FlowLink> FlowLinks { get; set; }

        public event Action<GeoAPI.CoordinateSystems.ICoordinateSystem> CoordinateSystemChanged;

        public ICoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set
            {
                coordinateSystem = value;
                // Raised on every set, even when the value is unchanged.
                CoordinateSystemChanged?.Invoke(value);
            }
        }

        public bool IsEmpty
        {
            // Only the vertices count here, whatever the other lists hold.
            get { return Vertices.Count == 0; }
        }

        /// <summary>For each vertex, the cells it is a corner of.</summary>
        public IDictionary<int, IList<int>> VertexToCellIndices
        {
            get
            {
                if (vertexToCellIndices == null)
                {
                    // Every vertex gets an entry, even one that is no cell's corner, so a lookup
                    // by any vertex index finds a list.
                    vertexToCellIndices = Enumerable.Range(0, Vertices.Count).ToDictionary(v => v, v => (IList<int>)new List<int>());
                    for (var c = 0; c < Cells.Count; c++)
                    {
                        foreach (var v in Cells[c].VertexIndices)
                        {
                            // Example: cells [0, 1, 2] and [1, 3, 2] map vertex 1 to [0, 1],
                            // vertex 2 to [0, 1] and vertex 3 to [1].
                            vertexToCellIndices[v].Add(c);
                        }
                    }
                }
                return vertexToCellIndices;
            }
        }

        /// <summary>The cell that holds the coordinate, or null.</summary>
        public Cell GetCellForCoordinate(Coordinate coordinate)
        {
            var point = NetTopologySuite.Geometries.GeometryFactory.Default.CreatePoint(coordinate);
            // The first cell whose polygon covers the point wins. Covers counts the boundary, so a
            // point on a shared edge goes to the lower-indexed cell. A polygon is built for each
            // cell tested.
            return Cells.FirstOrDefault(c => c.ToPolygon(this).Covers(point));
        }

        public int IndexOfNearestVertex(Coordinate coordinate)
        {
            return IndexOfNearest(Enumerable.Range(0, Vertices.Count), v => Vertices[v].Distance(coordinate));
        }

        public int GetClosestCellVertexIndex(Coordinate coordinate, Cell cell)
        {
            // Gives the grid index of the vertex, not its position in the cell, because
            // IndexOfNearest returns the candidates themselves.
            return IndexOfNearest(cell.VertexIndices, v => Vertices[v].Distance(coordinate));
        }

        /// <summary>The edges between the cell's consecutive corners.</summary>
        public IEnumerable<int> GetCellEdgeIndices(Cell cell)
        {
            var corners = cell.VertexIndices;
            for (var i = 0; i < corners.Length; i++)
            {
                // The modulo joins the last corner back to the first: corners [4, 7, 9] give the
                // pairs 4-7, 7-9 and 9-4.
                int from = corners[i], to = corners[(i + 1) % corners.Length];
                // An edge matches in either direction. When no edge joins the pair, FirstOrDefault
                // gives null and IndexOf gives -1, and the pair is skipped, so fewer indices than
                // corners can come back.
                var index = Edges.IndexOf(Edges.FirstOrDefault(e => e.VertexFromIndex == from && e.VertexToIndex == to || e.VertexFromIndex == to && e.VertexToIndex == from));
                if (index >= 0)
                {
                    yield return index;
                }
            }
        }

        /// <summary>The index in edges of the edge nearest to the coordinate.</summary>
        public int IndexOfNearestEdge(Coordinate coordinate, IList<Edge> edges)
        {
            // The result indexes the given list, not Edges.
            return IndexOfNearest(Enumerable.Range(0, edges.Count), e => edges[e].GetDistanceToEdge(this, coordinate));
        }

        public FlowLink GetFlowLinkByEdge(Edge edge)
        {
            // Edge does not override equality, so only the same Edge object is found; an edge with
            // the same vertices is not.
            return FlowLinks.FirstOrDefault(f => f.Edge == edge);
        }

        private static int IndexOfNearest(IEnumerable<int> indices, Func<int, double> distance)
        {
            // An empty sequence gives the single -1. OrderBy is stable, so on equal distances the
            // earlier index wins; for example, distances 3, 1 and 1 for indices 5, 6 and 7 give 6.
            return indices.DefaultIfEmpty(-1).OrderBy(i => i < 0 ? 0 : distance(i)).First();
        }
    }

    public class Edge
    {
        public Edge(int vertexFromIndex, int vertexToIndex)
        {
            VertexFromIndex = vertexFromIndex;
            VertexToIndex = vertexToIndex;
        }

        public int VertexFromIndex { get; private set; }

        public int VertexToIndex { get; private set; }
    }

    public class Cell
    {
        /// <summary>A cell with its corners in order around it; its centre is their mean.</summary>
        public Cell(int[] vertexIndices, IList<Coordinate> vertices)
        {
            VertexIndices = vertexIndices;
            // The centre is the mean of the corners, for example (0.5, 0.5) for the corners (0,0),
            // (1,0), (1,1) and (0,1). At least one corner is needed, since Average of nothing
            // throws.
            CenterX = vertexIndices.Average(v => vertices[v].X);
            CenterY = vertexIndices.Average(v => vertices[v].Y);
        }

        public int[] VertexIndices { get; private set; }

        public double CenterX { get; private set; }

        public double CenterY { get; private set; }

        public Coordinate Center
        {
            get { return new Coordinate(CenterX, CenterY); }
        }
    }

    /// <summary>The link across an edge, between the cells on either side (-1 on the outside).</summary>
    public class FlowLink
    {
        public FlowLink(int cellFromIndex, int cellToIndex, Edge edge)
        {
            CellFromIndex = cellFromIndex;
            CellToIndex = cellToIndex;
            Edge = edge;
        }

        public int CellFromIndex { get; private set; }

        public int CellToIndex { get; private set; }

        public Edge Edge { get; private set; }

        /// <summary>The middle of the edge.</summary>
        public Coordinate GetCenter(IList<Coordinate> vertices)
        {
            Coordinate from = vertices[Edge.VertexFromIndex], to = vertices[Edge.VertexToIndex];
            // The middle of the edge: from (0,0) to (2,4) gives (1,2).
            return new Coordinate((from.X + to.X) / 2, (from.Y + to.Y) / 2);
        }
    }

    public static class UnstructuredGridExtensions
    {
        public static Coordinate GetEdgeCenter(this Edge edge, UnstructuredGrid grid)
        {
            Coordinate from = grid.Vertices[edge.VertexFromIndex], to = grid.Vertices[edge.VertexToIndex];
            return new Coordinate((from.X + to.X) / 2, (from.Y + to.Y) / 2);
        }

        /// <summary>The distance from the coordinate to the edge's line segment.</summary>
        public static double GetDistanceToEdge(this Edge edge, UnstructuredGrid grid, Coordinate coordinate)
        {
            var segment = new NetTopologySuite.Geometries.LineSegment(grid.Vertices[edge.VertexFromIndex], grid.Vertices[edge.VertexToIndex]);
            // This is the distance to the segment between the two vertices, not to the infinite
            // line through them.
            return segment.Distance(coordinate);
        }

        public static IGeometry ToPolygon(this Cell cell, UnstructuredGrid grid)
        {
            // The ring is closed by repeating the first corner; NetTopologySuite needs a closed
            // ring of at least four points, so a cell needs at least three corners.
            var ring = cell.VertexIndices.Concat(new[] { cell.VertexIndices[0] }).Select(v => grid.Vertices[v]).ToArray();
            return NetTopologySuite.Geometries.GeometryFactory.Default.CreatePolygon(ring);
        }
    }
}
