/*
 * Writes the numeric value of each vertex, edge or cell as text at that element's projected
 * position, optionally colored by the theme. The element type given at construction decides which
 * positions GetElementsCoordinates builds. It also decides which element type is reduced, so
 * values are read by the same index as the positions. Numbers are formatted with two decimals in
 * the invariant culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Renderer for coverages defined on grids
    /// </summary>
    public class GridLabelCoverageRenderer : IGridCoverageRenderer
    {
        private readonly bool colored;
        private readonly GridElementType typeToRenderFor;

        public GridLabelCoverageRenderer(GridElementType typeToRenderFor, bool colored)
        {
            this.colored = colored;
            this.typeToRenderFor = typeToRenderFor;
        }

        public GridElementType ElementTypeToReduceBeforeRendering
        {
            get { return typeToRenderFor; }
        }

        public int FixedPixelSizeOfElements
        {
            get { return 30; }
        }

        public bool ReduceValues
        {
            get { return true; }
        }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, Func<Coordinate,Coordinate> projection,  ITheme theme, IList<double> values, VectorStyle style)
        {
            if (!colored)
            {
                // In mono mode black is set once for all labels. In colored mode the fill color is
                // set for each value inside the loop instead.
                renderer.SetFillColor(Color.Black);   
            }

            var elementsCoordinates = GetElementsCoordinates(grid);
            // The loop counts element positions, so values needs at least as many entries as there
            // are elements of the chosen type.
            for (var iValue = 0; iValue < elementsCoordinates.Count; iValue++)
            {
                var center = projection(elementsCoordinates[iValue]);
                var value = values[iValue];
                
                if(colored)
                {
                    renderer.SetFillColor(theme.GetFillColor(value));    
                }
                
                // "N2" with the invariant culture turns, for example, 1234.5 into "1,234.50" on
                // any machine locale.
                renderer.DrawText(new PointF((float)center.X, (float)center.Y), value.ToString("N2",CultureInfo.InvariantCulture));
            }
        }

        private IList<Coordinate> GetElementsCoordinates(IRenderableGrid grid)
        {
            switch (typeToRenderFor)
            {
                case GridElementType.Vertices:
                    return grid.Vertices;
                case GridElementType.Edges:
                    return
                        Enumerable.Range(0, grid.NumEdges).Select(ei => GetEdgeCenter(grid, ei)).ToList();
                case GridElementType.Cells:
                    return Enumerable.Range(0, grid.NumCells).Select(grid.GetCellCenter).ToList();
                default:
                    // Any other GridElementType value is rejected here, before anything is drawn.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private static Coordinate GetEdgeCenter(IRenderableGrid grid, int edgeIndex)
        {
            var vertexIndex1 = grid.GetVertexFromIndexForEdge(edgeIndex);
            var vertexIndex2 = grid.GetVertexToIndexForEdge(edgeIndex);

            var vertex1 = grid.Vertices[vertexIndex1];
            var vertex2 = grid.Vertices[vertexIndex2];

            // The midpoint is taken in grid coordinates before projection; for example, (0,0) and
            // (4,2) give (2,1).
            return new Coordinate((vertex1.X + vertex2.X)/2, (vertex1.Y + vertex2.Y)/2);
        }
    }
}
