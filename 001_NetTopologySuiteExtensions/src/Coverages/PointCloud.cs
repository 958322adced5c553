/*
 * Holds a named set of point samples with a coordinate system, attributes and geometry, and can
 * produce an independent deep copy of itself.
 */
using System.Collections.Generic;
using System.Linq;
using DelftTools.Utils.Aop;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;


namespace NetTopologySuite.Extensions.Coverages
{
    [Entity]
    public class PointCloud : IPointCloud
    {
        public PointCloud()
        {
            // Starting with an empty list lets Clone and callers enumerate PointValues on a new
            // instance without a null check.
            PointValues = new List<IPointValue>();
        }

        public virtual string Name { get; set; }
        public virtual IList<IPointValue> PointValues { get; set; }
        public virtual ICoordinateSystem CoordinateSystem { get; set; }
        public virtual IFeatureAttributeCollection Attributes { get; set; }
        public virtual IGeometry Geometry { get; set; }

        public virtual object Clone()
        {
            // Each point value, the coordinate system, attributes and geometry are cloned so the
            // copy shares none of them; null members stay null. Id is not set, so the copy starts
            // with 0.
            return new PointCloud
                       {
                           Name = Name,
                           PointValues = new List<IPointValue>(PointValues.Select(pv => (IPointValue) pv.Clone())),
                           CoordinateSystem = CoordinateSystem != null ? (ICoordinateSystem) CoordinateSystem.Clone() : null,
                           Attributes = Attributes != null ? (IFeatureAttributeCollection) Attributes.Clone() : null,
                           Geometry = Geometry != null ? (IGeometry) Geometry.Clone() : null
                       };
        }

        public virtual long Id { get; set; }

        public virtual System.Type GetEntityType()
        {
            return GetType(); //this is a hack.. type should be tracked down in the object to ensure correctness in case of proxies
        }
    }
}
