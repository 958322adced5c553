using System.Collections.Generic;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;

namespace SharpMap.Layers
{
    /// <summary>The locations of a network coverage, as a vector layer.</summary>
    public class NetworkCoverageLocationLayer : VectorLayer
    {
        public IEnumerable<IFeature> GetFeatures(Envelope box)
        {
            return GetFeatures(NetTopologySuite.Geometries.GeometryFactory.Default.ToGeometry(box));
        }
    }
}
