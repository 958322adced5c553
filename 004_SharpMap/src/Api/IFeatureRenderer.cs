/*
 * Lets a layer hand the drawing and picking of features to a renderer of its own: Render draws one
 * feature onto the graphics, and the GetFeatures overloads find a layer's features by geometry or
 * by box.
 */
using System.Collections.Generic;
using System.Drawing;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Api.Layers;

namespace SharpMap.Api
{
    /// <summary>Draws features of a layer its own way.</summary>
    public interface IFeatureRenderer
    {
        bool Render(IFeature feature, Graphics g, ILayer layer);

        IEnumerable<IFeature> GetFeatures(IGeometry geometry, ILayer layer);

        IEnumerable<IFeature> GetFeatures(Envelope box, ILayer layer);
    }
}
