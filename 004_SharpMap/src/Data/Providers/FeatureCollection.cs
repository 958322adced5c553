/*
 * Wraps a list as a feature provider. The constructor stores the list and the declared feature
 * type as given. GetFeature and GetFeatureCount index and count that list. The parameterless
 * constructor starts with an empty List<IFeature> typed IFeature.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;
using SharpMap.Api;

namespace SharpMap.Data.Providers
{
    /// <summary>A list of features of one type as a feature provider.</summary>
    public class FeatureCollection : IFeatureProvider
    {
        public FeatureCollection() : this(new List<IFeature>(), typeof(IFeature))
        {
        }

        public FeatureCollection(IList features, Type featureType)
        {
            // The list is kept by reference, so later changes made through the caller's list show
            // here.
            Features = features;
            FeatureType = featureType;
        }

        public virtual IList Features { get; set; }

        public event EventHandler FeaturesChanged;

        public virtual Type FeatureType { get; set; }

        public virtual ICoordinateSystem CoordinateSystem { get; set; }

        /// <summary>
        /// Virtual like Features, so a subclass that derives Features differently still has these
        /// two read from its list.
        /// </summary>
        public virtual IFeature GetFeature(int index)
        {
            return (IFeature)Features[index];
        }

        public virtual int GetFeatureCount()
        {
            return Features.Count;
        }
    }
}
