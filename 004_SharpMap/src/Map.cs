using System.Drawing;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Layers;

namespace SharpMap
{
    /// <summary>
    /// A view of Size pixels on the world, centred on Center and Zoom world units wide (pixels are
    /// square), that renders its layers, first to last, into Image.
    /// </summary>
    public class Map : IMap
    {
        public Map(Size size)
        {
            Size = size;
            Center = new Coordinate(0, 0);
            Zoom = 1;
            Layers = new EventedList<ILayer>();
        }

        /// <summary>Makes the coordinate systems and transformations between them.</summary>
        public static ICoordinateSystemFactory CoordinateSystemFactory { get; set; } = new CoordinateSystemFactory();

        public IEventedList<ILayer> Layers { get; private set; }

        public Size Size { get; set; }

        public Coordinate Center { get; set; }

        public double Zoom { get; set; }

        public Image Image { get; private set; }

        public double PixelWidth
        {
            get { return Zoom / Size.Width; }
        }

        public double PixelHeight
        {
            get { return PixelWidth; }
        }

        public double WorldHeight
        {
            get { return Zoom * Size.Height / Size.Width; }
        }

        public double WorldLeft
        {
            get { return Center.X - Zoom / 2; }
        }

        public double WorldTop
        {
            get { return Center.Y + WorldHeight / 2; }
        }

        public Envelope Envelope
        {
            get { return new Envelope(WorldLeft, WorldLeft + Zoom, WorldTop - WorldHeight, WorldTop); }
        }

        public Coordinate ImageToWorld(PointF point)
        {
            return new Coordinate(WorldLeft + point.X * PixelWidth, WorldTop - point.Y * PixelHeight);
        }

        public PointF WorldToImage(Coordinate coordinate)
        {
            return new PointF((float)((coordinate.X - WorldLeft) / PixelWidth), (float)((WorldTop - coordinate.Y) / PixelHeight));
        }
    }
}
