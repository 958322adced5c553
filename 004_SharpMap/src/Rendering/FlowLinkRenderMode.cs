/*
 * Shapes in which flow links can be drawn: a point or a diamond.
 */
namespace SharpMap.Rendering
{
    public enum FlowLinkRenderMode
    {
        Point = 0,
        Diamond = 1
    }
}
