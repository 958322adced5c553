/*
 * Base class for map layers. It holds display settings, a data source and a theme. Render calls
 * UpdateCurrentTheme, has the subclass draw through OnRender onto a bitmap of the map's size,
 * fades it when Opacity is below 1 and keeps the result in Image for the map or a group to
 * compose. Features, Envelope and GetFeatures read the data source's list, skipping entries that
 * are not IFeature or have no geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Editors;
using SharpMap.Api.Layers;

namespace SharpMap.Layers
{
    /// <summary>
    /// Base of the map's layers: Render draws the layer's view of the map into Image through
    /// OnRender. The features are those of the data source.
    /// </summary>
    public abstract class Layer : ILayer
    {
        /// <summary>
        /// Backing field of Theme; a subclass that writes it directly does not get the
        /// RenderRequired flag the setter raises.
        /// </summary>
        protected ITheme theme;
        private string name;

        protected Layer()
        {
            Visible = true;
            ShowInLegend = true;
            ShowInTreeView = true;
            Opacity = 1;
            // Starts true so a new layer is drawn on its first pass.
            RenderRequired = true;
        }

        /// <summary>Not changed while NameIsReadOnly is set.</summary>
        public virtual string Name
        {
            get { return name; }
            set
            {
                // Writes are silently dropped while the flag is set, which is why Clone lowers it
                // around its copy.
                if (!NameIsReadOnly)
                {
                    name = value;
                }
            }
        }

        public bool NameIsReadOnly { get; set; }

        public bool Visible { get; set; }

        public bool ReadOnly { get; set; }

        public bool ShowInLegend { get; set; }

        public bool ShowInTreeView { get; set; }

        public virtual IMap Map { get; set; }

        public virtual ITheme Theme
        {
            get { return theme; }
            set
            {
                theme = value;
                RenderRequired = true;
            }
        }

        public virtual string ThemeGroup { get; set; }

        public bool ThemeIsDirty { get; set; }

        public bool AutoUpdateThemeOnDataSourceChanged { get; set; }

        public virtual ICoordinateTransformation CoordinateTransformation { get; set; }

        /// <summary>The coordinate system of the data source.</summary>
        public virtual ICoordinateSystem CoordinateSystem
        {
            get { return DataSource == null ? null : DataSource.CoordinateSystem; }
        }

        public virtual IFeatureProvider DataSource { get; set; }

        public IFeatureEditor FeatureEditor { get; set; }

        public int RenderOrder { get; set; }

        public virtual float Opacity { get; set; }

        public virtual double MinDataValue
        {
            // NaN stands for no data range, and Map.GetDataMinMaxForThemeGroup skips NaN, so only
            // subclasses that override these take part in a theme group's range.
            get { return double.NaN; }
        }

        public virtual double MaxDataValue
        {
            get { return double.NaN; }
        }

        public Image Image { get; protected set; }

        public bool RenderRequired { get; set; }

        public bool AsynchronousRenderingComplete { get; set; }

        /// <summary>The extent of the data source's features.</summary>
        public virtual Envelope Envelope
        {
            get
            {
                var envelope = new Envelope();
                // With no features, or none with a geometry, the result is a null Envelope.
                foreach (var feature in Features.Where(f => f.Geometry != null))
                {
                    envelope.ExpandToInclude(feature.Geometry.EnvelopeInternal);
                }
                return envelope;
            }
        }

        protected IEnumerable<IFeature> Features
        {
            // OfType drops entries that are not IFeature, and the data source's list is read again
            // on every enumeration.
            get { return DataSource == null ? Enumerable.Empty<IFeature>() : DataSource.Features.OfType<IFeature>(); }
        }

        /// <summary>Draws the layer into a new image of the map's size, at its opacity.</summary>
        public virtual void Render()
        {
            UpdateCurrentTheme();
            // Requires Map to be set; a width or height of zero makes the Bitmap constructor throw
            // ArgumentException.
            var image = new Bitmap(Map.Size.Width, Map.Size.Height);
            // The image exists while the layer renders: the background renderer reads its size.
            Image = image;
            using (var graphics = Graphics.FromImage(image))
            {
                OnRender(graphics, Map);
            }
            // At full opacity the drawn bitmap is kept as it is; otherwise Faded replaces it and
            // disposes the original.
            if (Opacity < 1)
            {
                image = Faded(image, Opacity);
            }
            Image = image;
            RenderRequired = false;
        }

        public abstract void OnRender(Graphics g, IMap map);

        /// <summary>Brings the theme in line with the data before rendering.</summary>
        protected virtual void UpdateCurrentTheme()
        {
        }

        /// <summary>The features whose geometry intersects the geometry.</summary>
        public virtual IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers = true)
        {
            // Lazy: the intersection test runs when the result is enumerated, against the data
            // source as it is then.
            return Features.Where(f => f.Geometry != null && f.Geometry.Intersects(geometry));
        }

        /// <summary>A new layer of the same kind with the same settings and data, and a copy of the theme.</summary>
        public virtual object Clone()
        {
            // Needs a public parameterless constructor on the runtime type.
            var clone = (Layer)Activator.CreateInstance(GetType());
            // The flag is lowered first so the Name setter accepts the copy, and the original's
            // flag is restored afterwards.
            clone.NameIsReadOnly = false;
            clone.Name = Name;
            clone.NameIsReadOnly = NameIsReadOnly;
            clone.Visible = Visible;
            clone.ReadOnly = ReadOnly;
            clone.ThemeGroup = ThemeGroup;
            clone.Opacity = Opacity;
            // The data source and the transformation are shared with the original, not copied.
            // Map, FeatureEditor, RenderOrder and the legend and tree flags keep the new layer's
            // defaults.
            clone.DataSource = DataSource;
            clone.CoordinateTransformation = CoordinateTransformation;
            clone.Theme = Theme == null ? null : (ITheme)Theme.Clone();
            return clone;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public virtual void Dispose(bool disposeDataSource)
        {
        }

        private static Bitmap Faded(Bitmap image, float opacity)
        {
            var faded = new Bitmap(image.Width, image.Height);
            using (var graphics = Graphics.FromImage(faded))
            using (var attributes = new ImageAttributes())
            {
                // Matrix33 scales the alpha channel, and a new ColorMatrix is the identity
                // elsewhere, so colours pass unchanged. With opacity 0.5, a pixel of alpha 255
                // comes out at about 128.
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = opacity });
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            // The source bitmap is disposed here, so the caller must use only the returned one.
            image.Dispose();
            return faded;
        }
    }
}
