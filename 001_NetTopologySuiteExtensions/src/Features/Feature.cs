/*
 * A basic feature that holds an id, a geometry and attributes; Clone gives the copy its own copy
 * of the geometry and a clone of the attributes collection.
 */
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Features
{
    /// <summary>A plain feature: a geometry with attributes.</summary>
    public class Feature : IFeature
    {
        public long Id { get; set; }

        public IGeometry Geometry { get; set; }

        public IFeatureAttributeCollection Attributes { get; set; }

        public object Clone()
        {
            return new Feature
            {
                Id = Id,
                Geometry = Geometry == null ? null : Geometry.Copy(),
                Attributes = Attributes == null ? null : (IFeatureAttributeCollection)Attributes.Clone()
            };
        }
    }
}
