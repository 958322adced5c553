/*
 * Draws the edges of a grid as lines between the projected from- and to-vertices of each edge,
 * using one color and one width. GridEdgeRenderMode chooses between drawing all edges and drawing
 * only those the grid reports as blocked.
 */
using System;
using System.Drawing;
using GeoAPI.Geometries;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    public class GridEdgeRenderer : IGridRenderer
    {
        /// <summary>
        /// Dim gray with alpha 128, which makes the grid lines half transparent.
        /// </summary>
        private static readonly Color DefaultGridColor = Color.FromArgb(128, Color.DimGray);

        public GridEdgeRenderer() : this (DefaultGridColor)
        {

        }

        public GridEdgeRenderer(Color gridColor)
        {
            GridColor = gridColor;
            // RenderSize is the line width passed to DrawLine, 1 unless changed after
            // construction.
            RenderSize = 1;
        }

        public Color GridColor { get; set; }
        public int RenderSize { get; set; }
        public GridEdgeRenderMode GridEdgeRenderMode { get; set; }

        public void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, Func<Coordinate, Coordinate> projection)
        {
            var proj = projection;
            var vertices = grid.Vertices;

            // The draw color is set once before the loop, because every edge shares it.
            renderer.SetDrawColor(GridColor);
            for (var edgei = 0; edgei < grid.NumEdges; edgei++)
            {
                // A mode not named in the switch falls through and draws the edge, just like
                // EdgesOnly.
                switch (GridEdgeRenderMode)
                {
                    case GridEdgeRenderMode.EdgesOnly:
                        break; // always render edge.
                    case GridEdgeRenderMode.EdgesWithBlockedFlowLinks:
                        // skip edges which don't have blocked objects on them.
                        if (!grid.IsEdgeBlocked(edgei)) continue;
                        break;
                }

                var v0 = proj(vertices[grid.GetVertexFromIndexForEdge(edgei)]);
                var v1 = proj(vertices[grid.GetVertexToIndexForEdge(edgei)]);
                renderer.DrawLine((float) v0.X, (float) v0.Y, (float) v1.X, (float) v1.Y, RenderSize);
            }
        }
    }
}
