using System.Collections.Generic;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Geometries;

namespace SharpMap.CoordinateSystems.Transformations
{
    /// <summary>
    /// Projects coordinates with a coordinate transformation and keeps the results, so a coordinate
    /// drawn again is not transformed again. Without a transformation a coordinate stays as it is.
    /// </summary>
    public class CoordinateTransformationCache
    {
        private readonly Dictionary<Coordinate, Coordinate> projected = new Dictionary<Coordinate, Coordinate>();

        public ICoordinateTransformation CoordinateTransformation { get; private set; }

        public void SetTransformation(ICoordinateTransformation transformation)
        {
            lock (projected)
            {
                CoordinateTransformation = transformation;
                projected.Clear();
            }
        }

        public Coordinate PerformProjection(Coordinate coordinate)
        {
            if (CoordinateTransformation == null)
            {
                return coordinate;
            }
            lock (projected)
            {
                Coordinate result;
                if (!projected.TryGetValue(coordinate, out result))
                {
                    var xy = CoordinateTransformation.MathTransform.Transform(new[] { coordinate.X, coordinate.Y });
                    result = new Coordinate(xy[0], xy[1]);
                    projected[coordinate.Copy()] = result;
                }
                return result;
            }
        }
    }
}
