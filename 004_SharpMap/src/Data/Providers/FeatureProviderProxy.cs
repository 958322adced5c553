/*
 * Forwards every member to Source at the time of each call, so replacing Source changes what the
 * proxy shows at once. Event handlers are attached to the Source of that moment. After Source is
 * replaced they stay on the old provider, and a later remove goes to the new one. Every member
 * requires Source to be set.
 */
using System;
using System.Collections;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;
using SharpMap.Api;

namespace SharpMap.Data.Providers
{
    /// <summary>Stands for another provider, its Source: every member is the Source's.</summary>
    public class FeatureProviderProxy : IFeatureProvider
    {
        public IFeatureProvider Source { get; set; }

        public event EventHandler FeaturesChanged
        {
            add { Source.FeaturesChanged += value; }
            remove { Source.FeaturesChanged -= value; }
        }

        public IList Features
        {
            get { return Source.Features; }
        }

        public Type FeatureType
        {
            get { return Source.FeatureType; }
        }

        public ICoordinateSystem CoordinateSystem
        {
            get { return Source.CoordinateSystem; }
            set { Source.CoordinateSystem = value; }
        }

        public IFeature GetFeature(int index)
        {
            return Source.GetFeature(index);
        }

        public int GetFeatureCount()
        {
            return Source.GetFeatureCount();
        }
    }
}
