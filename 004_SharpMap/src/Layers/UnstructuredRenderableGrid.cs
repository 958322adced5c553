/*
 * Adapts an UnstructuredGrid to the IRenderableGrid interface used by renderers, keeping only a
 * reference and reading vertices, cells and edges from the wrapped grid on every call, so later
 * changes to the grid show up without rebuilding the adapter. Every index passed in must be valid
 * for the matching grid list.
 */
using System.Collections.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using SharpMap.CoordinateSystems.Transformations;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    public class UnstructuredRenderableGrid : IRenderableGrid
    {
        private readonly UnstructuredGrid realGrid;

        public UnstructuredRenderableGrid(UnstructuredGrid realGrid)
        {
            this.realGrid = realGrid;
        }

        public IList<Coordinate> Vertices
        {
            get { return realGrid.Vertices; }
        }

        public IList<int> GetCellIndicesForVertex(int vertexIndex)
        {
            var dictVertexCells = realGrid.VertexToCellIndices;
            IList<int> resIndices;
            // A vertex with no entry in the lookup gets a new empty list, so callers can loop over
            // the result without checking whether the vertex belongs to any cell.
            if (!dictVertexCells.TryGetValue(vertexIndex, out resIndices))
            {
                resIndices = new List<int>();
            }
            return resIndices;
        }

        public bool IsEdgeBlocked(int edgeIndex)
        {
            var edge = realGrid.Edges[edgeIndex];
            var flowLink = realGrid.GetFlowLinkByEdge(edge);
            // An edge counts as blocked exactly when the grid has no flow link for it.
            return (flowLink == null);
        }

        public int NumCells
        {
            get { return realGrid.Cells.Count; }
        }

        public Coordinate GetCellCenter(int cellIndex)
        {
            return realGrid.Cells[cellIndex].Center;
        }

        public IList<int> GetVertexIndicesForCell(int cellIndex)
        {
            // Returns the cell's own index list and not a copy.
            return realGrid.Cells[cellIndex].VertexIndices;
        }

        public int NumEdges
        {
            get { return realGrid.Edges.Count; }
        }

        public int GetVertexFromIndexForEdge(int edgeIndex)
        {
            return realGrid.Edges[edgeIndex].VertexFromIndex;
        }

        public int GetVertexToIndexForEdge(int edgeIndex)
        {
            return realGrid.Edges[edgeIndex].VertexToIndex;
        }
    }
}
