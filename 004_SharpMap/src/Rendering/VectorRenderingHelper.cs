using System.Drawing;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using SharpMap.Api;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    /// <summary>Draws geometries on the map's image with a vector style.</summary>
    public static class VectorRenderingHelper
    {
        /// <summary>
        /// Points as the symbol (or the style's symbol, or a circle filled with the style's fill),
        /// lines with the style's line, polygons filled and, when enabled, outlined. With clip,
        /// a geometry outside the map's view is not drawn.
        /// </summary>
        public static void RenderGeometry(Graphics g, IMap map, IGeometry geometry, VectorStyle style, Bitmap symbol, bool clip)
        {
            if (geometry == null || geometry.IsEmpty || (clip && !map.Envelope.Intersects(geometry.EnvelopeInternal)))
            {
                return;
            }
            if (geometry is GeometryCollection)
            {
                foreach (var part in ((GeometryCollection)geometry).Geometries)
                {
                    RenderGeometry(g, map, part, style, symbol, clip);
                }
                return;
            }
            var points = geometry.Coordinates.Select(map.WorldToImage).ToArray();
            if (geometry is IPoint)
            {
                var image = symbol ?? style.Symbol;
                if (image != null)
                {
                    g.DrawImage(image, points[0].X - image.Width / 2f, points[0].Y - image.Height / 2f);
                }
                else
                {
                    g.FillEllipse(style.Fill, points[0].X - style.PointSize / 2, points[0].Y - style.PointSize / 2, style.PointSize, style.PointSize);
                }
            }
            else if (geometry is LineString)
            {
                g.DrawLines(style.Line, points);
            }
            else if (geometry is Polygon)
            {
                g.FillPolygon(style.Fill, points);
                if (style.EnableOutline)
                {
                    g.DrawPolygon(style.Outline, points);
                }
            }
        }
    }
}
