/*
 * Describes a map layer: its name and visibility flags, the map it sits in, its data source and
 * feature editor, and its theme with theme-group sharing. It also holds the transformation of its
 * data into the map's coordinates and the render state behind its Image. Callers render it and
 * query its features by geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Api.Editors;

namespace SharpMap.Api.Layers
{
    public interface ILayer : ICloneable, IDisposable
    {
        string Name { get; set; }

        bool NameIsReadOnly { get; }

        bool Visible { get; set; }

        bool ReadOnly { get; set; }

        IMap Map { get; set; }

        /// <summary>The extent of the layer's data, in map coordinates.</summary>
        Envelope Envelope { get; }

        ITheme Theme { get; set; }

        /// <summary>Layers of one theme group share the range of their theme.</summary>
        string ThemeGroup { get; set; }

        bool ThemeIsDirty { get; set; }

        bool AutoUpdateThemeOnDataSourceChanged { get; set; }

        /// <summary>
        /// Maps the layer's own coordinates to the map's; CoordinateSystem can only be read.
        /// </summary>
        ICoordinateTransformation CoordinateTransformation { get; set; }

        ICoordinateSystem CoordinateSystem { get; }

        IFeatureProvider DataSource { get; set; }

        IFeatureEditor FeatureEditor { get; set; }

        int RenderOrder { get; set; }

        /// <summary>The layer's picture of the map's view.</summary>
        Image Image { get; }

        bool RenderRequired { get; set; }

        bool AsynchronousRenderingComplete { get; set; }

        void Render();

        IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers = true);
    }
}
