/*
 * Hands each geometry to NetTopologySuite's GeometryTransform together with the geometry's own
 * factory. TransformPoint takes the same path and casts the result back to IPoint.
 */
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Geometries;

namespace SharpMap.CoordinateSystems.Transformations
{
    /// <summary>Transforms geometries with a math transform: a transformed copy is returned.</summary>
    public static class GeometryTransform
    {
        public static IGeometry TransformGeometry(IGeometry geometry, IMathTransform transform)
        {
            return NetTopologySuite.CoordinateSystems.Transformations.GeometryTransform.TransformGeometry(geometry.Factory, geometry, transform);
        }

        public static IPoint TransformPoint(IPoint point, IMathTransform transform)
        {
            return (IPoint)TransformGeometry(point, transform);
        }
    }
}
