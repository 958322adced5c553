/*
 * Draws each grid cell as a filled circle at its projected center. The circle is colored by the
 * theme from the value at the same cell index, so values needs at least NumCells entries.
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
    public class GridCellPointCoverageRenderer : IGridCoverageRenderer
    {
        public GridElementType ElementTypeToReduceBeforeRendering
        { 
            get { return GridElementType.Cells; }
        }

        public int FixedPixelSizeOfElements
        {
            // Reports 6, half of the 12 passed to FillCircle below.
            // GridVertexPointCoverageRenderer keeps the same relation between its pointSize and
            // this property.
            get { return 6; }
        }

        public bool ReduceValues
        {
            get { return true; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, System.Func<Coordinate, Coordinate> projection,  ITheme theme, System.Collections.Generic.IList<double> values, VectorStyle style)
        {
            // render each celli polygon from the values.
            for (var celli = 0; celli < grid.NumCells; celli++)
            {
                var center = projection(grid.GetCellCenter(celli));

                renderer.SetFillColor(theme.GetFillColor(values[celli]));
                renderer.FillCircle(new System.Drawing.PointF((float)center.X, (float)center.Y), 12);
            }
        }
    }
}
