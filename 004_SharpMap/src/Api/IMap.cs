using System.Drawing;
using GeoAPI.Geometries;

namespace SharpMap.Api
{
    /// <summary>
    /// The map: a view of the world of Size pixels, centred on Center, Zoom world units wide.
    /// </summary>
    public interface IMap
    {
        Size Size { get; set; }

        Coordinate Center { get; set; }

        double Zoom { get; set; }

        Envelope Envelope { get; }

        double WorldLeft { get; }

        double WorldTop { get; }

        double WorldHeight { get; }

        double PixelWidth { get; }

        double PixelHeight { get; }

        Image Image { get; }

        Coordinate ImageToWorld(PointF point);

        PointF WorldToImage(Coordinate coordinate);
    }
}
