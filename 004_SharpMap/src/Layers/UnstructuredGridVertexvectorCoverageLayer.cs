/*
 * Places vector coverage values at grid vertices by supplying the vertex count and the coordinate
 * for each index to the shared vector base class.
 */
using GeoAPI.Geometries;
using DelftTools.Units;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Grids;

namespace SharpMap.Layers
{
    class UnstructuredGridVertexvectorCoverageLayer : UnstructuredGridVectorCoverageLayerBase
    {
        protected override int GetPointCount(UnstructuredGrid grid)
        {
            return grid.Vertices.Count;
        }

        protected override Coordinate GetPoint(UnstructuredGrid grid, int i)
        {
            return grid.Vertices[i];
        }
    }
}
