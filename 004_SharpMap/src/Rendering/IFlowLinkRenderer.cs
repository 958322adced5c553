/*
 * Contract for drawing flow links of an unstructured grid through a primitives renderer, mapping
 * coordinates with the given transformation and using a theme, values and a list of links to
 * render.
 */
using System;
using System.Collections.Generic;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Grids;
using SharpMap.Api;

namespace SharpMap.Rendering
{
    public interface IFlowLinkRenderer
    {
        void Render(IPrimitivesRenderer renderer, Func<Coordinate, Coordinate> coordinateTransformation,
                    UnstructuredGrid grid, ITheme theme, IList<double> values, IList<int> flowLinksToRender);
    }
}
