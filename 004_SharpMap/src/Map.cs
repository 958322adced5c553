/*
 * Models a viewport of Size pixels on world coordinates. Zoom is the visible world width, and the
 * height follows from the pixel aspect ratio so that pixels stay square. The derived edges and
 * pixel sizes drive ImageToWorld and WorldToImage: image y grows downward while world y grows
 * upward. Render has each visible layer render its own image and composes those images in list
 * order. Layers added to the list get this map.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Utils.Collections;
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
            Layers.CollectionChanged += (s, e) =>
            {
                var layer = e.Item as ILayer;
                if (e.Action == NotifyCollectionChangeAction.Add && layer != null)
                {
                    layer.Map = this;
                }
            };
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
            // Zoom 1000 over a 500-pixel-wide image gives 2 world units per pixel.
            get { return Zoom / Size.Width; }
        }

        public double PixelHeight
        {
            get { return PixelWidth; }
        }

        public double WorldHeight
        {
            // Zoom 1000 with Size 500×250 gives a world height of 500.
            get { return Zoom * Size.Height / Size.Width; }
        }

        public double WorldLeft
        {
            get { return Center.X - Zoom / 2; }
        }

        public double WorldTop
        {
            // Center.Y 0 with a world height of 500 puts the top edge at 250.
            get { return Center.Y + WorldHeight / 2; }
        }

        public Envelope Envelope
        {
            get { return new Envelope(WorldLeft, WorldLeft + Zoom, WorldTop - WorldHeight, WorldTop); }
        }

        /// <summary>Renders the visible layers, first to last, into Image.</summary>
        public Image Render()
        {
            var image = new Bitmap(Size.Width, Size.Height);
            Image = image;
            using (var graphics = Graphics.FromImage(image))
            {
                foreach (var layer in Layers.Where(l => l.Visible))
                {
                    // Each layer is pointed at this map first, because Layer.Render sizes its
                    // bitmap from Map.Size.
                    layer.Map = this;
                    layer.Render();
                    graphics.DrawImage(layer.Image, 0, 0);
                }
            }
            return image;
        }

        /// <summary>Shows the extent of all layers.</summary>
        public void ZoomToExtents()
        {
            var envelope = new Envelope();
            foreach (var layer in Layers)
            {
                envelope.ExpandToInclude(layer.Envelope);
            }
            // With no layers, or only null envelopes, the view is left unchanged.
            if (envelope.IsNull)
            {
                return;
            }
            Center = envelope.Centre;
            // A tall extent is widened by the aspect ratio so that it fits: a 100×200 extent on an
            // 800×400 map gives max(100, 200·800/400) = 400.
            Zoom = System.Math.Max(envelope.Width, envelope.Height * Size.Width / Size.Height);
        }

        /// <summary>The range of the data of the layers (also inside group layers) of the theme group; false when none has data.</summary>
        public bool GetDataMinMaxForThemeGroup(string themeGroup, string attributeName, out double min, out double max)
        {
            // Only Layer instances count, since the range comes from their MinDataValue and
            // MaxDataValue.
            var layers = AllLayers(Layers).OfType<Layers.Layer>().Where(l => l.ThemeGroup == themeGroup).ToList();
            var mins = layers.Select(l => l.MinDataValue).Where(v => !double.IsNaN(v)).ToList();
            var maxs = layers.Select(l => l.MaxDataValue).Where(v => !double.IsNaN(v)).ToList();
            min = mins.Count > 0 ? mins.Min() : double.NaN;
            max = maxs.Count > 0 ? maxs.Max() : double.NaN;
            // Returns false, with NaN in the empty side, unless some layer reports a minimum and
            // some layer reports a maximum.
            return mins.Count > 0 && maxs.Count > 0;
        }

        private static IEnumerable<ILayer> AllLayers(IEnumerable<ILayer> layers)
        {
            // A top-level group is yielded first, then all layers below it, nested groups
            // included.
            return layers.SelectMany(l => new[] { l }.Concat(l is Layers.GroupLayer ? ((Layers.GroupLayer)l).GetAllLayers(true) : Enumerable.Empty<ILayer>()));
        }

        public Coordinate ImageToWorld(PointF point)
        {
            // With WorldLeft 0, WorldTop 250 and 2 units per pixel, pixel (10, 20) maps to world
            // (20, 210).
            return new Coordinate(WorldLeft + point.X * PixelWidth, WorldTop - point.Y * PixelHeight);
        }

        public PointF WorldToImage(Coordinate coordinate)
        {
            // The inverse of ImageToWorld: world (20, 210) goes back to pixel (10, 20).
            return new PointF((float)((coordinate.X - WorldLeft) / PixelWidth), (float)((WorldTop - coordinate.Y) / PixelHeight));
        }
    }
}
