// Stand-in for the maker's GeoAPI extensions (GeoAPI.Extensions): features, their attributes, and
// feature/data pairs.
using System;
using System.Collections.Generic;
using DelftTools.Utils.Data;
using GeoAPI.Extensions.CoordinateSystems;

namespace GeoAPI.Extensions.Feature
{
    public interface IFeature : IUnique<long>, ICloneable
    {
        IGeometry Geometry { get; set; }

        IFeatureAttributeCollection Attributes { get; set; }
    }

    /// <summary>A feature that knows its own coordinate system.</summary>
    public interface IComplexFeature : IFeature
    {
        ICoordinateSystem CoordinateSystem { get; set; }
    }

    public interface IFeatureAttributeCollection : IDictionary<string, object>, ICloneable
    {
    }

    public interface IFeatureData
    {
        IFeature Feature { get; set; }

        object Data { get; set; }
    }
}

namespace GeoAPI.Extensions.Feature.Generic
{
    public interface IFeatureData<TData, TFeature> : IFeatureData where TFeature : IFeature
    {
        new TFeature Feature { get; set; }

        new TData Data { get; set; }
    }
}

namespace GeoAPI.Extensions.Networks
{
    public interface INetwork
    {
    }
}
