using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Extensions.Feature;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Layers;

namespace SharpMap.Layers
{
    /// <summary>
    /// Base of the map's layers: Render draws the layer's view of the map into Image through
    /// OnRender. The features are those of the data source.
    /// </summary>
    public abstract class Layer : ILayer, ICloneable, IDisposable
    {
        protected Layer()
        {
            RenderRequired = true;
        }

        public virtual string Name { get; set; }

        public virtual IMap Map { get; set; }

        public virtual ITheme Theme { get; set; }

        public virtual ICoordinateTransformation CoordinateTransformation { get; set; }

        public virtual IFeatureProvider DataSource { get; set; }

        public Image Image { get; protected set; }

        public bool RenderRequired { get; set; }

        public bool AsynchronousRenderingComplete { get; set; }

        /// <summary>The extent of the data source's features.</summary>
        public virtual Envelope Envelope
        {
            get
            {
                var envelope = new Envelope();
                foreach (var feature in Features.Where(f => f.Geometry != null))
                {
                    envelope.ExpandToInclude(feature.Geometry.EnvelopeInternal);
                }
                return envelope;
            }
        }

        protected IEnumerable<IFeature> Features
        {
            get { return DataSource == null ? Enumerable.Empty<IFeature>() : DataSource.Features.OfType<IFeature>(); }
        }

        /// <summary>Draws the layer into a new image of the map's size.</summary>
        public virtual void Render()
        {
            var image = new Bitmap(Map.Size.Width, Map.Size.Height);
            using (var graphics = Graphics.FromImage(image))
            {
                OnRender(graphics, Map);
            }
            Image = image;
            RenderRequired = false;
        }

        public abstract void OnRender(Graphics g, IMap map);

        /// <summary>The features whose geometry intersects the geometry.</summary>
        public virtual IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers = true)
        {
            return Features.Where(f => f.Geometry != null && f.Geometry.Intersects(geometry));
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public virtual void Dispose(bool disposeDataSource)
        {
        }
    }
}
