/*
 * Records one grid edge as a pair of indices into the grid's vertex list, from one vertex to
 * another.
 */
namespace SharpMap.Layers
{
    public class CurvilinearEdge
    {
        public readonly int VertexFromIndex;

        public readonly int VertexToIndex;

        public CurvilinearEdge(int from, int to)
        {
            VertexFromIndex = from;
            VertexToIndex = to;
        }
    }
}
