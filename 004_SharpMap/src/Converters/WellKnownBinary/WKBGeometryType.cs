/*
 * Numeric codes for the seven well-known binary geometry kinds, held as unsigned 32-bit values.
 */
namespace SharpMap.Converters.WellKnownBinary
{
    internal enum WKBGeometryType : uint
    {
        wkbPoint = 1,
        wkbLineString = 2,
        wkbPolygon = 3,
        wkbMultiPoint = 4,
        wkbMultiLineString = 5,
        wkbMultiPolygon = 6,
        wkbGeometryCollection = 7
    }
}
