/*
 * Contract for rendering values on a renderable grid with a theme and vector style; its properties
 * give the element kind to reduce before rendering, whether values are reduced, and a fixed pixel
 * size for elements.
 */
using System;
using System.Collections.Generic;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    public interface IGridCoverageRenderer
    {
        GridElementType ElementTypeToReduceBeforeRendering { get; }

        int FixedPixelSizeOfElements { get; }

        bool ReduceValues { get; }

        void Render(IPrimitivesRenderer renderer, IRenderableGrid grid, Func<Coordinate, Coordinate> projection,
                    ITheme theme, IList<double> values, VectorStyle style);
    }
}
