/*
 * Contract for drawing a renderable grid through a coordinate projection, with a settable color
 * and render size.
 */
using System;
using System.Drawing;
using GeoAPI.Geometries;

namespace SharpMap.Rendering
{
    public interface IGridRenderer
    {
        Color GridColor { get; set; }

        int RenderSize { get; set; }

        void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, Func<Coordinate, Coordinate> projection);
    }
}
