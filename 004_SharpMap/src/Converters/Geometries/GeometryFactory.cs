/*
 * Small helpers for making coordinates and points; both point overloads end in NetTopologySuite's
 * default geometry factory, so every point is made by that one shared factory.
 */
using GeoAPI.Geometries;

namespace SharpMap.Converters.Geometries
{
    /// <summary>Makes coordinates and points.</summary>
    public static class GeometryFactory
    {
        public static Coordinate CreateCoordinate(double x, double y)
        {
            return new Coordinate(x, y);
        }

        public static IPoint CreatePoint(double x, double y)
        {
            return CreatePoint(new Coordinate(x, y));
        }

        public static IPoint CreatePoint(Coordinate coordinate)
        {
            return NetTopologySuite.Geometries.GeometryFactory.Default.CreatePoint(coordinate);
        }
    }
}
