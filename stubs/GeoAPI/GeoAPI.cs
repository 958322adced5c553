// Stand-in for GeoAPI (not served): its geometry names are aliases to NetTopologySuite 2.6 (see GeoAPI.props);
// this file, compiled into each project that uses them, declares the GeoAPI namespaces the code imports and
// the members that NetTopologySuite 2.6 names otherwise.
namespace GeoAPI.Geometries
{
    internal static class GeoApiExtensions
    {
        public static NetTopologySuite.Geometries.Geometry Clone(this NetTopologySuite.Geometries.Geometry geometry)
        {
            return geometry.Copy();
        }

        public static NetTopologySuite.Geometries.Envelope Clone(this NetTopologySuite.Geometries.Envelope envelope)
        {
            return envelope.Copy();
        }

        /// <summary>Centres the envelope on the point with the given width and height.</summary>
        public static void SetCentre(this NetTopologySuite.Geometries.Envelope envelope, NetTopologySuite.Geometries.Coordinate centre, double width, double height)
        {
            envelope.Init(centre.X - width / 2, centre.X + width / 2, centre.Y - height / 2, centre.Y + height / 2);
        }

        public static void SetCentre(this NetTopologySuite.Geometries.Envelope envelope, NetTopologySuite.Geometries.Point centre, double width, double height)
        {
            envelope.SetCentre(centre.Coordinate, width, height);
        }
    }
}
