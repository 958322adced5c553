/*
 * Fills each grid cell as a polygon whose corners are colored from the values of its own vertices.
 * values is indexed by global vertex index rather than by cell, and it is not reduced.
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
    public class GridVertexFillCoverageRenderer : IGridCoverageRenderer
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
            for (var celli = 0; celli < grid.NumCells; celli++)
            {
                var vertices = grid.GetVertexIndicesForCell(celli);
                var numVertices = vertices.Count;
                var pointsF = new System.Drawing.PointF[numVertices];
                var colors = new System.Drawing.Color[numVertices];

                for (var j = 0; j < numVertices; j++)
                {
                    var vertexIndex = vertices[j];
                    var vertex = projection(grid.Vertices[vertexIndex]);
                    // A vertex shared by several cells is read at the same index in each of them,
                    // so its color is identical on both sides of a cell border.
                    var vertexColor = theme.GetFillColor(values[vertexIndex]);

                    pointsF[j] = new System.Drawing.PointF((float) vertex.X, (float) vertex.Y);
                    colors[j] = vertexColor;
                }
                // Points and colors are parallel arrays with one entry per vertex of the cell.
                renderer.FillPolygon(pointsF, colors);
            }
        }
    }
}
