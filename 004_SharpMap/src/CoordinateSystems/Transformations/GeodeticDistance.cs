/*
 * Measures the distance along a great circle with the haversine formula on a sphere of the earth's
 * mean radius, in metres. Coordinates of a projected system are first transformed to WGS 84 (EPSG
 * 4326) through the map's coordinate system factory. X is then taken as longitude and Y as
 * latitude, in degrees.
 */
using System;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;

namespace SharpMap.CoordinateSystems.Transformations
{
    public static class GeodeticDistance
    {
        private const double EarthRadius = 6371008.8;

        /// <summary>The distance in metres over the earth (a sphere) between two points of the coordinate system.</summary>
        public static double Distance(ICoordinateSystem coordinateSystem, Coordinate a, Coordinate b)
        {
            double[] from = { a.X, a.Y }, to = { b.X, b.Y };
            if (!coordinateSystem.IsGeographic)
            {
                var factory = Map.CoordinateSystemFactory;
                var toWgs84 = factory.CreateTransformation(coordinateSystem, factory.CreateFromEPSG(4326)).MathTransform;
                from = toWgs84.Transform(from);
                to = toWgs84.Transform(to);
            }
            double lat1 = Radians(from[1]), lat2 = Radians(to[1]);
            var h = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(Radians(to[0] - from[0]) / 2), 2);
            // Example: two points on the equator one degree apart give 6371008.8 × π / 180 ≈
            // 111195 m.
            return 2 * EarthRadius * Math.Asin(Math.Sqrt(h));
        }

        private static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
