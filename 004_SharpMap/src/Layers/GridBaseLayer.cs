/*
 * An abstract map layer that draws a grid through a replaceable primitives renderer, either OpenGL
 * hardware or GDI software. OnRender lazily creates an AsyncOffscreenRenderer and hands it
 * OnRenderThreaded as the callback. That callback opens a draw on the current world rectangle,
 * lets the subclass draw in OnRenderCore, and closes the draw. If OpenGL fails there, the layer
 * switches to software and asks to be redrawn. Subclasses call RenderValues, which wraps the theme
 * so missing values are transparent, optionally simplifies the grid, and passes everything to a
 * coverage renderer. Changing the coordinate transformation clears the cached envelope and the
 * grid simplifier, so both are rebuilt on next use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using DelftTools.Utils;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.ComponentModel;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using log4net;
using NetTopologySuite.Extensions.Properties;
using NetTopologySuite.Utilities;
using SharpMap.Api;
using SharpMap.Api.Editors;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Data.Providers;
using SharpMap.Editors;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using ICoordinateTransformation = GeoAPI.CoordinateSystems.Transformations.ICoordinateTransformation;

namespace SharpMap.Layers
{
    /// <summary>
    /// Base class for contour plot layers. Provides a dynamic view on a grid with minimum effort.
    /// Features include interactive zooming when zoomed in.
    /// Derived classes only need to provide IRenderableGrid implementations/process of updating renderableGrid is optional.
    /// </summary>
    [ResourcesDisplayName(typeof (Resources), "DisplayName_Grid_layer")]
    public abstract class GridBaseLayer : Layer
    {
        /// <summary>
        /// One logger is shared by all instances; it reports the OpenGL fallback and a missing
        /// theme.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (GridBaseLayer));

        // correct transformation caching
        private readonly CoordinateTransformationCache transformationCache;

        // track the interactivity of the zoomed in contour plot: reduce grid points so rendering remains responsive 
        // also in the case of large grids
        protected RenderableGridSimplifier GridSimplifier;

        /// <summary>
        /// Cached world extent of the grid, filled lazily by the Envelope getter. It is reset to
        /// null when CoordinateTransformation changes.
        /// </summary>
        protected Envelope envelope;

        /// <summary>
        /// Makes sure the missing-theme error is logged once per stretch of renders without a
        /// theme. It is cleared as soon as a theme is present again.
        /// </summary>
        private bool themeIsNullMessageShown;

        /// <summary>
        /// renderer
        /// </summary>
        protected IPrimitivesRenderer renderer = new OpenGLTaoRenderer();

        /// <summary>
        /// Starts as Hardware to match the OpenGLTaoRenderer created by the field initializer.
        /// </summary>
        private PrimitivesRenderer renderTechnology = PrimitivesRenderer.Hardware;

        /// <summary>
        /// Passed to the async renderer on every OnRender call.
        /// </summary>
        private bool renderAsynchronous = true;

        /// <summary>
        /// Creates an instance of this class
        /// </summary>
        protected GridBaseLayer()
        {
            // Going through the setter disposes the field-initialized OpenGL renderer, creates a
            // fresh one and sets RenderRequired.
            RenderTechnology = PrimitivesRenderer.Hardware;
            transformationCache = new CoordinateTransformationCache();

            // Values matching this within a relative tolerance are drawn transparent by
            // TransparentMissingValueTheme.
            MissingValue = -999d;
        }

        /// <summary>
        /// Renders the layer
        /// </summary>
        /// <param name="g">The graphics object to use for rendering.</param>
        /// <param name="map">The map which we're rendering. The MapViewPort property is used for extents.</param>
        public override void OnRender(Graphics g, IMap map)
        {
            // The async renderer is created on first render and is released in Dispose.
            if (asyncRenderer == null)
            {
                asyncRenderer = new AsyncOffscreenRenderer(this);
            }

            asyncRenderer.OnRender(g, map, OnRenderThreaded, null, RenderAsynchronous);
        }

        /// <summary>
        /// Synchronized locks on this instance. A render pass therefore cannot overlap the
        /// RenderTechnology or CoordinateTransformation setters, which take the same lock, so the
        /// renderer is never swapped in the middle of a draw.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnRenderThreaded(Graphics g, IMap map, ITheme theme, IStyle localStyle)
        {
            if (map.Center == null)
            {
                throw new ApplicationException("Cannot render map. View center not specified");
            }

            // Built lazily with the cached projection. The CoordinateTransformation setter sets it
            // to null, so the first render after a transformation change rebuilds it.
            if (GridSimplifier == null)
            {
                GridSimplifier = new RenderableGridSimplifier(transformationCache.PerformProjection);
            }

            try
            {
                // The rectangle is the visible world area with Y at the bottom edge. For example,
                // WorldLeft 100, WorldTop 500, WorldHeight 200 and Zoom 300 give X 100, Y 300,
                // Width 300, Height 200; Zoom serves as the world width.
                renderer.BeginDraw(g, map.Size, new RectangleF
                                                    {
                                                        X = (float) map.WorldLeft,
                                                        Y = (float) (map.WorldTop - map.WorldHeight),
                                                        Width = (float) map.Zoom,
                                                        Height = (float) map.WorldHeight
                                                    });

                // The subclass draws only between BeginDraw and EndDraw on the current renderer.
                OnRenderCore(g, theme);

                renderer.EndDraw();
            }
            catch (InvalidOperationException ex)
            {
                // Only failures of the OpenGL renderer are handled here; any other renderer
                // rethrows with its stack trace intact.
                if (!(renderer is OpenGLTaoRenderer))
                {
                    throw;
                }

                // The setter disposes the failed OpenGL renderer and installs the GDI wrapper.
                // RenderRequired then triggers a redraw with software rendering.
                RenderTechnology = PrimitivesRenderer.Software;
                log.ErrorFormat("Hardware (OpenGL) rendering of layer '{0}' failed, falling back to software rendering: {1}",
                                Name, 
                                ex.Message);

                RenderRequired = true;
            }
        }

        [ResourcesCategory(typeof(Resources), "Category_Rendering")]
        [ResourcesDescription(typeof(Resources), "Description_RenderAsynchronous")]
        [PropertyGrid]
        [ResourcesDisplayName(typeof(Resources), "DisplayName_RenderAsynchronous")]
        public bool RenderAsynchronous
        {
            get { return renderAsynchronous; }
            set
            {
                renderAsynchronous = value;
                // The self-assignment re-runs the setter, which disposes the current renderer,
                // creates a new one of the same technology and flags a redraw.
                RenderTechnology = RenderTechnology; // force switching in correct colormanager
            }
        }

        [ResourcesDisplayName(typeof(Resources), "DisplayName_RenderTechnology")]
        [ResourcesDescription(typeof(Resources), "Description_RenderTechnology")]
        [ResourcesCategory(typeof(Resources), "Category_Rendering")]
        [PropertyGrid]
        public PrimitivesRenderer RenderTechnology
        {
            get { return renderTechnology; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old renderer is disposed before being replaced, so at most one native
                // renderer is alive per layer.
                if (renderer != null)
                {
                    renderer.Dispose();
                }

                renderTechnology = value;
                switch (value)
                {
                    case PrimitivesRenderer.Software:
                        // colormap manages render width and height instead of WorldToScreenRendererWrapper

                        renderer = new WorldToScreenRendererWrapper(new GdiPrimitivesRenderer());
                        break;

                    case PrimitivesRenderer.Hardware:
                        // colormap manages render width and height instead of WorldToScreenRendererWrapper
                        renderer = new OpenGLTaoRenderer();
                        break;

                    default:
                        // Enum values other than Software and Hardware are rejected.
                        throw new ArgumentOutOfRangeException("value");
                }

                RenderRequired = true;
            }
        }

        public override ICoordinateTransformation CoordinateTransformation
        {
            get { return base.CoordinateTransformation; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The cached envelope, the projection cache and the simplified grid all depend on
                // the transformation, so each is invalidated here.
                base.CoordinateTransformation = value;
                envelope = null;
                RenderRequired = true;

                transformationCache.SetTransformation(value);
                GridSimplifier = null; //simplified grid must be recalculated
            }
        }

        /// <summary>
        /// Set lazily by OnRender; Dispose disposes it and sets it back to null.
        /// </summary>
        public AsyncOffscreenRenderer asyncRenderer { get; set; }

        public override Envelope Envelope
        {
            // Computed once and cached. A null grid yields an empty, non-null envelope, which also
            // stays cached until the field is reset.
            get { return envelope ?? (envelope = CalculateEnvelope(GetRenderableGrid())); }
        }

        /// <summary>
        /// Lets subclasses project coordinates with the same cache the simplifier and coverage
        /// renderers use.
        /// </summary>
        protected Coordinate PerformProjection(Coordinate world)
        {
            return transformationCache.PerformProjection(world);
        }

        /// <summary>
        /// Supplies the grid whose vertices define the envelope and which RenderValues simplifies
        /// and draws.
        /// </summary>
        protected abstract IRenderableGrid GetRenderableGrid();

        /// <summary>
        /// Called inside BeginDraw/EndDraw; implementations usually end up in RenderValues.
        /// </summary>
        protected abstract void OnRenderCore(Graphics g, ITheme theme);

        /// <summary>
        /// Takes the bounding box of all vertices in layer coordinates, then maps that box into map
        /// coordinates.
        /// </summary>
        private Envelope CalculateEnvelope(IRenderableGrid grid)
        {
            var gridEnvelope = new Envelope();
            if (grid == null)
            {
                return gridEnvelope;
            }

            foreach (Coordinate vertex in grid.Vertices)
            {
                gridEnvelope.ExpandToInclude(vertex.X, vertex.Y);
            }

            return TransformEnvelope(gridEnvelope);
        }

        /// <summary>
        /// If layerCoordinateTransform is not supplied, return unchanged envelope
        /// transforms envelope back to world coordinates
        /// </summary>
        /// <param name="inputEnvelope"></param>
        /// <returns></returns>
        private Envelope TransformEnvelope(Envelope inputEnvelope)
        {
            // With no transformation, layer and map coordinates coincide.
            if (CoordinateTransformation == null)
            {
                return inputEnvelope;
            }

            //'select left, bottom, right, bottom, right, top, left, top
            double minx = inputEnvelope.MinX;
            double maxx = inputEnvelope.MaxX;
            // Eight sample points are used: the four corners and four edge midpoints, so some
            // bending of the edges under projection is captured. With min (0,0) and max (10,4)
            // they are (0,0),(5,0),(10,0),(10,2),(10,4),(5,4),(0,4),(0,2).
            double midx = 0.5*(minx + maxx);
            double miny = inputEnvelope.MinY;
            double maxy = inputEnvelope.MaxY;
            double midy = 0.5*(miny + maxy);

            Coordinate[] inputGeometry = new[]
                                             {
                                                 new Coordinate(minx, miny),
                                                 new Coordinate(midx, miny),
                                                 new Coordinate(maxx, miny),
                                                 new Coordinate(maxx, midy),
                                                 new Coordinate(maxx, maxy),
                                                 new Coordinate(midx, maxy),
                                                 new Coordinate(minx, maxy),
                                                 new Coordinate(minx, midy),
                                             };

            // The math transform works on a list of [x, y] arrays, so the coordinates are
            // converted and then read back by index.
            IList<double[]> outputGeometry = CoordinateTransformation.MathTransform
                .TransformList(inputGeometry .Select(c => new[]{c.X,c.Y}).ToList());

            // This local shadows the cached field; the result is only stored by the caller.
            var envelope = new Envelope();
            foreach (double[] v in outputGeometry)
            {
                envelope.ExpandToInclude(new Coordinate(v[0], v[1]));
            }

            return envelope;
        }

        public double MissingValue { get; set; }

        /// <summary>
        /// Decorator that forwards everything to the wrapped theme except GetFillColor, which makes
        /// NaN and missing values transparent.
        /// </summary>
        private class TransparentMissingValueTheme : ITheme, ICloneable
        {
            private readonly ITheme theme;

            public TransparentMissingValueTheme(ITheme theme, double missingValue)
            {
                this.theme = theme;
                MissingValue = missingValue;
            }

            #region ITheme Members

            public double MissingValue { get; private set; }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                // The wrapped theme is cloned as well, so the copy shares no theme state with the
                // original.
                return new TransparentMissingValueTheme((ITheme) theme.Clone(), MissingValue);
            }

            #endregion

            #region ITheme Members

            public IStyle GetStyle(IFeature feature)
            {
                return theme.GetStyle(feature);
            }

            public IStyle GetStyle<T>(T value) where T : IComparable<T>, IComparable
            {
                return theme.GetStyle(value);
            }

            public IEventedList<IThemeItem> ThemeItems
            {
                get { return theme.ThemeItems; }
                set { theme.ThemeItems = value; }
            }

            public Color GetFillColor<T>(T value) where T : IComparable
            {
                var gradientTheme = theme as GradientTheme;

                // Only gradient themes with double values are filtered; all other themes and value
                // types go straight to the wrapped theme.
                if (gradientTheme != null && value is Double)
                {
                    double linearValue = Convert.ToDouble(value);
                    // The tolerance is relative: 1e-5 times the absolute value of value plus
                    // missing value. With missing -999, a value of -999.005 differs by 0.005,
                    // below about 0.02, so it is transparent, while -998.9 is colored. If
                    // MissingValue is NaN, only NaN values become transparent.
                    if (double.IsNaN(linearValue) || (!double.IsNaN(MissingValue) && Math.Abs(linearValue - MissingValue) <= 1e-5 * Math.Abs(linearValue + MissingValue)))
                    {
                        return Color.Transparent;
                    }
                }

                return theme.GetFillColor(value);
            }

            public string AttributeName
            {
                get { return theme.AttributeName; }
            }

            public void ScaleTo(double min, double max)
            {
                theme.ScaleTo(min, max);
            }

            #endregion
        }

        protected void RenderValues(IGridCoverageRenderer coverageRenderer, ITheme localTheme, IList<double> values)
        {
            // Without a theme nothing can be colored, so the draw is skipped and the error is
            // logged only once.
            if (localTheme == null)
            {
                if (!themeIsNullMessageShown)
                {
                    log.ErrorFormat("Can not render layer {0}, theme is not set.", Name);
                    themeIsNullMessageShown = true;
                }
                return;
            }

            themeIsNullMessageShown = false;

            // The user theme is wrapped on every call, so MissingValue changes take effect on the
            // next render.
            ITheme theme = new TransparentMissingValueTheme(localTheme, MissingValue);

            // Values are reduced only if the coverage renderer asks for it and values were
            // supplied.
            bool needsValues = coverageRenderer.ReduceValues && (values != null);

            // values is passed by ref because quad-tree simplification may replace it with a list
            // matching the reduced grid.
            IRenderableGrid renderableGrid = GetOptimizedGrid(GetRenderableGrid(), coverageRenderer.ElementTypeToReduceBeforeRendering, 
                coverageRenderer.FixedPixelSizeOfElements, needsValues, ref values, theme);

            // The coverage renderer receives the simplified grid and possibly reduced values,
            // along with the projection and the wrapped theme.
            coverageRenderer.Render(renderer, 
                renderableGrid, 
                PerformProjection, 
                theme, 
                values,
                null);
        }

        protected IRenderableGrid GetOptimizedGrid(IRenderableGrid renderableGrid, GridElementType elementType, int fixedSize = -1)
        {
            // This overload only simplifies geometry, so no value list is reduced.
            IList<double> values = null; //no point of simplifying the grid without the values yet
            return GetOptimizedGrid(renderableGrid, elementType, fixedSize, false, ref values);
        }

        private IRenderableGrid GetOptimizedGrid(IRenderableGrid renderableGrid, GridElementType elementType, int fixedSize, bool reduceValues, 
            ref IList<double> values, ITheme localTheme = null)
        {
            // OptimizeRendering defaults to false, so the full grid is drawn unless it is enabled.
            if (!OptimizeRendering)
            {
                return renderableGrid;
            }

            // Regular grid coverages go through a dedicated path. If that path returns null, the
            // unsimplified grid is used. The theme argument falls back to `theme` when no local
            // theme is given.
            var coverageLayer = this as ICoverageLayer;
            var coverage = coverageLayer != null ? coverageLayer.Coverage as IRegularGridCoverage : null;
            if (coverage != null)
            {
                return 
                    GridSimplifier.GetOptimizedGridForRegularGridCoverage(
                        this, elementType, 
                        fixedSize, 
                        values, 
                        localTheme ?? theme) ?? renderableGrid;
            }

            // Any other grid is simplified with a quad tree, which may also reduce the value list
            // through the ref parameter.
            return GridSimplifier.GetQuadTreeOptimizedGrid(this, renderableGrid, elementType, fixedSize, reduceValues, ref values);
        }

        /// <summary>
        /// Gets or sets whether we're optimizing our rendering or not
        /// </summary>
        [PropertyGrid]
        [ResourcesDisplayName(typeof (Resources), "DisplayName_OptimizeRendering")]
        [ResourcesCategory(typeof (Resources), "Category_Rendering")]
        [ResourcesDescription(typeof (Resources), "Description_OptimizeRendering")]
        public bool OptimizeRendering { get; set; }

        /// <summary>
        /// Gets or sets the opacity of the rendering (0 == transparent; 1 == opaque)
        /// </summary>
        [ResourcesDescription(typeof (Resources), "Description_Opacity")]
        [PropertyGrid]
        [ResourcesCategory(typeof (Resources), "Categories_General")]
        [ResourcesDisplayName(typeof (Resources), "DisplayName_Opacity")]
        public override float Opacity
        {
            // The override only re-exposes the base value with property-grid attributes.
            get { return base.Opacity; }
            set { base.Opacity = value; }
        }

        /// <summary>
        /// Build-in horizontal link: Layer.CoordinateSystem.
        /// </summary>
        [ResourcesDisplayName(typeof(Resources), "DisplayName_MapCoordinateSystem")]
        [ResourcesCategory(typeof(Resources), "Category_Coordinates")]
        [PropertyGrid]
        [ResourcesDescription(typeof(Resources), "Description_MapCoordinateSystem")]
        public string MapCoordinateSystem
        {
            get
            {
                // Shows the target system name of the transformation, or the localized empty text
                // in angle brackets when no transformation or target system exists.
                return CoordinateTransformation == null || CoordinateTransformation.TargetCS == null
                           ? string.Format("<{0}>", Resources.Shared_empty)
                           : CoordinateTransformation.TargetCS.Name;
            }
        }

        /// <summary>
        /// Coordinate system of the layer data
        /// </summary>
        [ResourcesDisplayName(typeof(Resources), "DisplayName_LayerCoordinateSystem")]
        [ResourcesCategory(typeof(Resources), "Category_Coordinates")]
        [ResourcesDescription(typeof(Resources), "Description_LayerCoordinateSystem")]
        [PropertyGrid]
        public string LayerCoordinateSystem
        {
            get
            {
                // The layer's own system name, or the same angle-bracket placeholder when none is
                // set.
                return CoordinateSystem != null ? CoordinateSystem.Name : string.Format("<{0}>", Resources.Shared_empty);
            }
        }

        public override void Dispose(bool disposeDataSource)
        {
            // Both renderers are set to null after disposal, so a second Dispose call skips them
            // before reaching the base class.
            if (asyncRenderer != null)
            {
                asyncRenderer.Dispose();
                asyncRenderer = null;
            }

            if (renderer != null)
            {
                renderer.Dispose();
                renderer = null;
            }

            base.Dispose(disposeDataSource);
        }
    }
}
