/*
 * Fills each grid cell as a single-colored polygon. When the grid is an
 * OptimizedRegularGridRenderableGrid, the colors and vertex points come from that grid itself.
 * Otherwise each cell's vertices are projected, and one fill color per cell is taken from the
 * theme for that cell's value.
 */
using System;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Data;
using SharpMap.Rendering;
using SharpMap.Rendering.Optimize;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Renderer for coverages defined on grids
    /// </summary>
    public class GridCellFlatCoverageRenderer : IGridCoverageRenderer
    {
        public GridElementType ElementTypeToReduceBeforeRendering
        {
            get { return GridElementType.Cells; }
        }

        public int FixedPixelSizeOfElements
        {
            get { return -1; }
        }

        public bool ReduceValues
        {
            get { return true; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, Func<Coordinate,Coordinate> projection, ITheme theme, System.Collections.Generic.IList<double> values, VectorStyle style)
        {
            var optimizedGrid = grid as OptimizedRegularGridRenderableGrid;
            // On the optimized path, projection, theme and values are never read, because the grid
            // supplies ready colors and points for every cell.
            if (optimizedGrid != null)
            {
                for (var celli = 0; celli < grid.NumCells; celli++)
                {
                    renderer.SetFillColor(optimizedGrid.GetFillColor(celli));
                    renderer.FillPolygon(optimizedGrid.GetVerticesPoints(celli).ToArray());
                }
                return;
            }

            // render each celli polygon from the values.
            for (var celli = 0; celli < grid.NumCells; celli++)
            {
                var vertexIndicesForCell = grid.GetVertexIndicesForCell(celli);
                var pointsF = new System.Drawing.PointF[vertexIndicesForCell.Count];
                for (var j = 0; j < vertexIndicesForCell.Count; j++)
                {
                    // Vertices are projected in double precision and only then narrowed to float
                    // for the drawing call.
                    var vertex = projection(grid.Vertices[vertexIndicesForCell[j]]);
                    pointsF[j] = new System.Drawing.PointF((float) vertex.X, (float) vertex.Y);
                }

                // Values are read by cell index, so values needs at least NumCells entries; one
                // color covers the whole cell.
                renderer.SetFillColor(theme.GetFillColor(values[celli]));
                renderer.FillPolygon(pointsF.ToArray());
            }
        }
    }
}
