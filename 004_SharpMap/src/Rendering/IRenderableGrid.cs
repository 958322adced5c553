using System.Collections.Generic;
using GeoAPI.Geometries;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Grid topology exposed for rendering: vertices, edges joining two vertices, and cells.
    /// </summary>
    public interface IRenderableGrid
    {
        IList<Coordinate> Vertices { get; }
        int NumEdges { get; }
        /// <summary>
        /// Returns an index into Vertices.
        /// </summary>
        int GetVertexFromIndexForEdge(int edgeIndex);
        int GetVertexToIndexForEdge(int edgeIndex);
        /// <summary>
        /// Blocked edges can be drawn differently from open ones.
        /// </summary>
        bool IsEdgeBlocked(int edgeIndex);

        int NumCells { get; }
        Coordinate GetCellCenter(int cellIndex);
        /// <summary>
        /// Cells that share this vertex, used to spread cell values onto vertices.
        /// </summary>
        IList<int> GetCellIndicesForVertex(int vertexIndex);

        /// <summary>
        /// Gets vertex indices assuming that the vertices are in order
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        IList<int> GetVertexIndicesForCell(int cellIndex);
    }
}
