/*
 * Shades cell values smoothly. First each vertex gets the average value of the cells around it.
 * Then every cell is filled with one color per corner, taken from those averages. Values are not
 * reduced, so every cell index that GetCellIndicesForVertex returns must be valid in values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Rendering;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Renderer for coverages defined on grids
    /// </summary>
    public class GridCellSmoothCoverageRenderer : IGridCoverageRenderer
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
            get { return false; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, System.Func<Coordinate, Coordinate> projection, ITheme theme, System.Collections.Generic.IList<double> values, VectorStyle style)
        {
            // Create a color for each vertex based on the averages of the colors of all cells the vertex belongs to.
            var valuesPerVertex = new double[grid.Vertices.Count];
            for (var vi = 0; vi < grid.Vertices.Count; vi++)
            {
                // A vertex with no adjacent cells gets 0.0 through DefaultIfEmpty, which keeps
                // Average from throwing on an empty sequence. For example, a vertex touching cells
                // with values 2 and 4 gets 3.
                valuesPerVertex[vi] = grid.GetCellIndicesForVertex(vi).Select(ci => values[ci]).DefaultIfEmpty(0.0).Average(); // Average around vertex
            }

            for (var celli = 0; celli < grid.NumCells; celli++)
            {
                var pointsF = new List<PointF>();
                var colors = new List<Color>();
                // Points and colors are filled in the same vertex order, so the renderer can pair
                // each corner with its color.
                foreach (var vi in grid.GetVertexIndicesForCell(celli))
                {
                    var vertex = projection(grid.Vertices[vi]);
                    pointsF.Add(new PointF((float) vertex.X, (float) vertex.Y));
                    colors.Add(theme.GetFillColor(valuesPerVertex[vi]));
                }
                // Neighbouring cells share vertex averages, so their colors match along shared
                // corners.
                renderer.FillPolygon(pointsF.ToArray(),colors.ToArray());
            }
        }
    }
}
