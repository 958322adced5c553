using System;
using System.Drawing;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Converters.Geometries;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Helper class for handling some general map issues.
    /// </summary>
    public static class MapHelper
    {
        /// <summary>
        /// Converts a length in image pixels to a length in World units
        /// </summary>
        /// <param name="map">Map to perform ImageToWorld upon</param>
        /// <param name="imageSize">Image pixel length to convert</param>
        /// <returns>World length of image pixel length</returns>
        public static double ImageToWorld(IMap map, float imageSize)
        {
            // Measures the span between image origin and (size, size), so only the map scale
            // matters, not the view position.
            Coordinate leftTop = map.ImageToWorld(new PointF(0, 0));
            Coordinate rightDown = map.ImageToWorld(new PointF(imageSize, imageSize));

            // Returns the absolute (which is what it says)
            return Math.Abs(leftTop.X - rightDown.X);
        }

        public static Coordinate ImageToWorld(IMap map, double width, double height)
        {
            Coordinate leftTop = map.ImageToWorld(new PointF(0, 0));
            Coordinate rightDown = map.ImageToWorld(new PointF((float) width, (float) height));

            // Returns the absolute (which is what it says)
            return GeometryFactory.CreateCoordinate (Math.Abs(leftTop.X - rightDown.X), Math.Abs(leftTop.Y - rightDown.Y));
        }

        public static Envelope GetEnvelope(Coordinate worldPos, double width, double height)
        {
            var point = GeometryFactory.CreatePoint (worldPos.X, worldPos.Y);
            // The point envelope is cloned before it is recentred, so the point's own envelope is
            // left unchanged.
            var env = point.EnvelopeInternal.Clone();
            ((IEnvelope) env).SetCentre(point, width, height);

            return env;
        }
        
        public static Envelope GetEnvelope(Coordinate worldPos, float radius)
        {
            var point = GeometryFactory.CreatePoint(worldPos);
            var env = point.EnvelopeInternal.Clone();

            ((IEnvelope) env).SetCentre(point, radius, radius);

            return env;

        }

        public static Envelope GetEnvelopeForImage(IMap map, Coordinate centre, double pixelWidth, double pixelHeight)
        {
            var bounds = new Envelope();

            // The pixel size is converted to world units first; the centre is already in world
            // units.
            var width = ImageToWorld(map, pixelWidth, pixelHeight);
            ((IEnvelope) bounds).SetCentre(centre, width.X, width.Y);

            return bounds;
        }
    }
}
