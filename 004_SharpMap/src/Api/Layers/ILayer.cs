using System.Collections.Generic;
using System.Drawing;
using GeoAPI.Extensions.Feature;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Geometries;

namespace SharpMap.Api.Layers
{
    public interface ILayer
    {
        string Name { get; set; }

        IMap Map { get; set; }

        /// <summary>The extent of the layer's data, in map coordinates.</summary>
        Envelope Envelope { get; }

        ITheme Theme { get; set; }

        ICoordinateTransformation CoordinateTransformation { get; set; }

        IFeatureProvider DataSource { get; set; }

        /// <summary>The layer's picture of the map's view.</summary>
        Image Image { get; }

        bool RenderRequired { get; set; }

        bool AsynchronousRenderingComplete { get; set; }

        IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers);
    }
}
