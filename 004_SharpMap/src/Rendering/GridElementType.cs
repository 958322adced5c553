/*
 * Names a grid element kind, vertices, edges or cells, or None for no element.
 */
namespace SharpMap.Rendering
{
    public enum GridElementType
    {
        None = 0,
        Vertices = 1,
        Edges = 2,
        Cells = 3
    }
}
