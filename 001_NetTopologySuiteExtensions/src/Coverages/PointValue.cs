using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>A sample: a value at (X, Y). Its geometry is the point at (X, Y).</summary>
    public class PointValue : IPointValue
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Value { get; set; }

        public long Id { get; set; }

        public IFeatureAttributeCollection Attributes { get; set; }

        public IGeometry Geometry
        {
            get { return NetTopologySuite.Geometries.GeometryFactory.Default.CreatePoint(new Coordinate(X, Y)); }
            set
            {
                X = value.Coordinate.X;
                Y = value.Coordinate.Y;
            }
        }

        /// <summary>A copy of the sample, with a copy of its attributes.</summary>
        public object Clone()
        {
            return new PointValue
            {
                X = X, Y = Y, Value = Value, Id = Id,
                Attributes = Attributes == null ? null : (IFeatureAttributeCollection)Attributes.Clone()
            };
        }
    }
}
