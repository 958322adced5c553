/*
 * Holds one quadrilateral grid cell: four indices into the grid's vertex list and the point that
 * averages its corners.
 */
using GeoAPI.Geometries;

namespace SharpMap.Layers
{
    public class CurvilinearCell
    {
        public readonly int[] VertexIndices;

        public readonly Coordinate CellCenter;

        public CurvilinearCell(int[] vertexIndices, Coordinate center)
        {
            VertexIndices = vertexIndices;
            CellCenter = center;
        }
    }
}
