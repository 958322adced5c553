/*
 * Wraps another IRenderableGrid and exposes a subset of its edges, vertices and cells. Each
 * incoming index is translated into the wrapped grid's index before the call is forwarded. Edge
 * and cell counts come from the selector lengths when a selector is set. Vertex indices coming
 * back out, such as edge endpoints and cell corners, are mapped into view numbering through a
 * reverse dictionary. That dictionary is built lazily on first use, so callers can index Vertices
 * with the results. The view's vertex list is copied once, in the constructor.
 */
namespace SharpMap.Rendering
{
    using System.Collections.Generic;
    using System.Linq;
    using GeoAPI.Geometries;

    /// <summary>
    /// Reduced view of a full grid. Each non-null selector maps an index in this view to an index
    /// in the full grid; a null selector passes indices through unchanged. Vertex indices that
    /// edges and cells give are those of Vertices.
    /// </summary>
    public class SimplifiedRenderableGrid : IRenderableGrid
    {
        private readonly IRenderableGrid fullGrid;

        /// <summary>
        /// Coordinates of the selected vertices, in selector order. This is null when no vertex
        /// selector is given, so Vertices falls back to the full grid's list.
        /// </summary>
        private readonly IList<Coordinate> customVertices;

        private readonly IList<int> edgeSelector;

        private readonly IList<int> vertexSelector; 

        private readonly IList<int> cellSelector;

        /// <summary>
        /// Maps a full-grid vertex index to its view index, the reverse of vertexSelector. It stays
        /// null until ToViewVertexIndex first needs it.
        /// </summary>
        private Dictionary<int, int> viewVertexIndices;

        public IList<Coordinate> Vertices
        {
            get { return customVertices ?? fullGrid.Vertices; }
        }

        public IList<int> GetCellIndicesForVertex(int vertexIndex)
        {
            if (vertexSelector != null)
            {
                vertexIndex = vertexSelector[vertexIndex];
            }
 
            return fullGrid.GetCellIndicesForVertex(vertexIndex);
        }

        public bool IsEdgeBlocked(int edgeIndex)
        {
            if (edgeSelector != null)
            {
                edgeIndex = edgeSelector[edgeIndex];
            }
            return fullGrid.IsEdgeBlocked(edgeIndex);
        }

        public int NumCells
        {
            // With a selector, the count is its length. For example, a selector of [3, 8] yields 2
            // cells, whatever the size of the full grid.
            get { return cellSelector == null ? fullGrid.NumCells : cellSelector.Count; }
        }

        public Coordinate GetCellCenter(int cellIndex)
        {
            if (cellSelector != null)
            {
                cellIndex = cellSelector[cellIndex];
            }
            return fullGrid.GetCellCenter(cellIndex);
        }

        public IList<int> GetVertexIndicesForCell(int cellIndex)
        {
            if (cellSelector != null)
            {
                cellIndex = cellSelector[cellIndex];
            }
            var vertexIndices = fullGrid.GetVertexIndicesForCell(cellIndex);
            // Corner indices come from the full grid, so they are converted to view numbering. A
            // corner that the vertex selector leaves out becomes -1.
            return vertexSelector == null ? vertexIndices : vertexIndices.Select(ToViewVertexIndex).ToList();
        }

        public int NumEdges
        {
            get { return edgeSelector == null ? fullGrid.NumEdges : edgeSelector.Count; }
        }

        public int GetVertexFromIndexForEdge(int edgeIndex)
        {
            if (edgeSelector != null)
            {
                edgeIndex = edgeSelector[edgeIndex];
            }
            // The endpoint comes back as a full-grid index and is mapped to view numbering, giving
            // -1 if that vertex is not selected.
            return ToViewVertexIndex(fullGrid.GetVertexFromIndexForEdge(edgeIndex));
        }

        public int GetVertexToIndexForEdge(int edgeIndex)
        {
            if (edgeSelector != null)
            {
                edgeIndex = edgeSelector[edgeIndex];
            }
            return ToViewVertexIndex(fullGrid.GetVertexToIndexForEdge(edgeIndex));
        }

        /// <summary>
        /// The index in Vertices of a full-grid vertex, or -1 when the vertex selector leaves it out.
        /// </summary>
        private int ToViewVertexIndex(int vertexIndex)
        {
            if (vertexSelector == null)
            {
                return vertexIndex;
            }
            if (viewVertexIndices == null)
            {
                // The map is keyed by full-grid index with the view position as the value. For
                // example, a selector of [5, 2, 9] gives {5:0, 2:1, 9:2}, so full vertex 2 maps to
                // 1 and full vertex 7 maps to -1. ToDictionary throws if the selector repeats a
                // full-grid index.
                viewVertexIndices = Enumerable.Range(0, vertexSelector.Count).ToDictionary(i => vertexSelector[i]);
            }
            int viewIndex;
            return viewVertexIndices.TryGetValue(vertexIndex, out viewIndex) ? viewIndex : -1;
        }

        public SimplifiedRenderableGrid(IRenderableGrid fullGrid, IList<int> edgeSelector = null, IList<int> vertexSelector = null, IList<int> cellSelector = null)
        {
            this.fullGrid = fullGrid;
            this.edgeSelector = edgeSelector;
            this.vertexSelector = vertexSelector;
            if (vertexSelector != null)
            {
                // Each selected entry indexes the full grid's vertex list, so an out-of-range
                // entry throws here at construction.
                customVertices = vertexSelector.Select(i => fullGrid.Vertices[i]).ToList();
            }
            this.cellSelector = cellSelector;
        }
    }
}
