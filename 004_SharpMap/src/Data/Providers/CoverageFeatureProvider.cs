/*
 * Exposes a single coverage through the feature provider interface. Features is a new one-element
 * array holding Coverage, or an empty array when none is set, and GetFeature and GetFeatureCount
 * read through that array. The coordinate system is read from and written to the coverage itself.
 */
using System;
using System.Collections;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using SharpMap.Api;

namespace SharpMap.Data.Providers
{
    /// <summary>A coverage as the one feature of a provider.</summary>
    public class CoverageFeatureProvider : IFeatureProvider
    {
        public ICoverage Coverage { get; set; }

        public event EventHandler FeaturesChanged;

        public IList Features
        {
            get { return Coverage == null ? new ICoverage[0] : new[] { Coverage }; }
        }

        public Type FeatureType
        {
            get { return Coverage == null ? typeof(ICoverage) : Coverage.GetType(); }
        }

        public ICoordinateSystem CoordinateSystem
        {
            get { return Coverage == null ? null : Coverage.CoordinateSystem; }
            // Requires Coverage to be set, while the getter returns null without one.
            set { Coverage.CoordinateSystem = value; }
        }

        public IFeature GetFeature(int index)
        {
            // Each call builds a new array, so index 0 is the only valid index, and only when
            // Coverage is set.
            return (IFeature)Features[index];
        }

        public int GetFeatureCount()
        {
            return Features.Count;
        }
    }
}
