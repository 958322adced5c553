/*
 * Draws a filled circle at every projected grid vertex, sized by the pointSize given at
 * construction (12 by default). With a theme, the color comes from the vertex's value. Otherwise
 * it comes from a solid-brush style fill, and failing that it is black.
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
    public class GridVertexPointCoverageRenderer : IGridCoverageRenderer
    {
        private readonly float pointSize;

        public GridVertexPointCoverageRenderer(float pointSize = 12)
        {
            this.pointSize = pointSize;
        }

        public GridElementType ElementTypeToReduceBeforeRendering
        {
            get { return GridElementType.Vertices; }
        }

        public int FixedPixelSizeOfElements
        {
            // The cast applies before the division, so the result is truncated: 12 gives 6, and
            // 7.5 gives 7/2 = 3.
            get { return (int)pointSize/2; }
        }

        public bool ReduceValues
        {
            get { return true; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, System.Func<Coordinate, Coordinate> projection, ITheme theme, System.Collections.Generic.IList<double> values, VectorStyle style)
        {
            // render a circle for each vertex.
            for (var vertexi = 0; vertexi < grid.Vertices.Count; vertexi++)
            {
                var pointProjected = projection(grid.Vertices[vertexi]);

                // values is read only on this themed path, once per vertex index.
                if (theme != null)
                {
                    renderer.SetFillColor(theme.GetFillColor(values[vertexi]));
                }
                else if (style != null && style.Fill is System.Drawing.SolidBrush)
                {
                    // Only a SolidBrush yields a single color; any other brush type, or a null
                    // style, falls through to black.
                    renderer.SetFillColor(((System.Drawing.SolidBrush)style.Fill).Color);
                }
                else
                {
                    renderer.SetFillColor(System.Drawing.Color.Black);
                }
                renderer.FillCircle(new System.Drawing.PointF((float)pointProjected.X, (float)pointProjected.Y), pointSize);
            }
        }
    }
}
