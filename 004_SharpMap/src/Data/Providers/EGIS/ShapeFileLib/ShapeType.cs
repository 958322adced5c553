/*
 * Shapefile shape type codes; a Z variant is its base code plus 10 and an M variant plus 20, as
 * PolyLine 3, PolyLineZ 13, PolyLineM 23.
 */
namespace SharpMap.Data.Providers.EGIS.ShapeFileLib
{
    /// <summary>
    /// Shape types of a shapefile
    /// </summary>
    public enum ShapeType
    {
        NullShape = 0,
        Point = 1,
        PolyLine = 3,
        Polygon = 5,
        MultiPoint = 8,
        PointZ = 11,
        PolyLineZ = 13,
        PolygonZ = 15,
        MultiPointZ = 18,
        PointM = 21,
        PolyLineM = 23
    }
}
