/*
 * Chooses whether grid edges are drawn alone or with blocked flow links.
 */
namespace SharpMap.Rendering
{
    public enum GridEdgeRenderMode
    {
        EdgesOnly = 0,
        EdgesWithBlockedFlowLinks = 1
    }
}
