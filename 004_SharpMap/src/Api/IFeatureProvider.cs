using System;
using System.Collections;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;

namespace SharpMap.Api
{
    /// <summary>Source of the features a layer shows or an operation works on.</summary>
    public interface IFeatureProvider
    {
        IList Features { get; }

        event EventHandler FeaturesChanged;

        /// <summary>The type of the features.</summary>
        Type FeatureType { get; }

        ICoordinateSystem CoordinateSystem { get; set; }

        IFeature GetFeature(int index);

        int GetFeatureCount();
    }
}
