/*
 * Shows vertex values along grid edges. Each edge is split at its projected midpoint, and each
 * half is drawn 5 wide in the theme color of the vertex at its own end. values is indexed by
 * vertex index and is not reduced.
 */
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Rendering;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Renderer for coverages defined on grids
    /// </summary>
    public class GridVertexLineCoverageRenderer : IGridCoverageRenderer
    {
        public GridElementType ElementTypeToReduceBeforeRendering
        {
            get { return GridElementType.Edges; }
        }

        public int FixedPixelSizeOfElements
        {
            get { return -1; }
        }

        public bool ReduceValues
        {
            get { return false; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, System.Func<Coordinate, Coordinate> projection, ITheme theme, System.Collections.Generic.IList<double> values, VectorStyle style)
        {
            // render each edge with 2 lines to fake connecting the values.
            for (var edgei = 0; edgei < grid.NumEdges; edgei++)
            {
                var vIndex1 = grid.GetVertexFromIndexForEdge(edgei);
                var vIndex2 = grid.GetVertexToIndexForEdge(edgei);

                var vertex1 = projection(grid.Vertices[vIndex1]);
                var vertex2 = projection(grid.Vertices[vIndex2]);

                // A vertex shared by several edges gives the same color to every half-segment that
                // ends at it.
                var value1 = values[vIndex1];
                var value2 = values[vIndex2];

                // The midpoint is taken after projection, so both halves have equal screen length.
                // For example, projected ends (10,20) and (30,40) give (20,30).
                var midpoint = new Coordinate((vertex1.X + vertex2.X)/2, (vertex1.Y + vertex2.Y)/2);

                renderer.SetDrawColor(theme.GetFillColor(value1));
                renderer.DrawLine((float) vertex1.X, (float) vertex1.Y, (float) midpoint.X, (float) midpoint.Y, 5);

                renderer.SetDrawColor(theme.GetFillColor(value2));
                // The second half runs from the to-vertex back to the midpoint, so both segments
                // meet there.
                renderer.DrawLine((float) vertex2.X, (float) vertex2.Y, (float) midpoint.X, (float) midpoint.Y, 5);
            }
        }
    }
}
