/*
 * Shapefile shape type codes; each Z variant adds 10 and each M variant adds 20 to its base, as
 * Polygon 5, PolygonZ 15, PolygonM 25, while MultiPatch uses 31.
 */
namespace SharpMap.Data.Providers
{
    /// <summary>
    /// Shape types of a shapefile
    /// </summary>
    public enum ShapeType
    {
        Null = 0,
        Point = 1,
        PolyLine = 3,
        Polygon = 5,
        Multipoint = 8,
        PointZ = 11,
        PolyLineZ = 13,
        PolygonZ = 15,
        MultiPointZ = 18,
        PointM = 21,
        PolyLineM = 23,
        PolygonM = 25,
        MultiPointM = 28,
        MultiPatch = 31
    }
}
