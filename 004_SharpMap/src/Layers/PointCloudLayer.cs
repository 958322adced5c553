/*
 * Draws a set of point samples with values, taken from a feature data source, as point markers or
 * number labels through an OpenGL or GDI primitives renderer. Assigning a data source copies its
 * features into a sample list and subscribes to their changes. The envelope, the min/max values
 * and the render grid are caches derived from that list and cleared when data or the
 * transformation changes. OnRender passes OnRenderThreaded to an AsyncOffscreenRenderer, and the
 * draw then uses the renderer that RenderMode selected. All mutating setters and the draw share
 * syncRoot. Envelope and the min/max values read the sample list, which is only filled once a data
 * source is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Utils.ComponentModel;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using log4net;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Rendering;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer used to render a cloud of points with associated data.
    /// </summary>
    public class PointCloudLayer : VectorLayer
    {
        /// <summary>
        /// Logger used only for the message written when hardware rendering falls back to software.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (PointCloudLayer));

        /// <summary>
        /// Selects the renderer that the RenderMode setter builds: vertex point markers, or vertex
        /// labels created with the flag true (ColoredNumbers) or false (MonoNumbers).
        /// </summary>
        public enum RenderModeSamples
        {
            Point,
            ColoredNumbers,
            MonoNumbers
        }

        /// <summary>
        /// Lock shared by the data source, transformation and render technology setters, the
        /// feature change handler, envelope computation and the draw, so these never interleave.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// Snapshot of the data source features; it is replaced as a whole on every data change,
        /// never edited in place.
        /// </summary>
        private IList<IPointValue> samples;
        /// <summary>
        /// Rebuilt in OnRenderThreaded whenever renderableGridDirty is set, bound to the projection
        /// of the transformation cache.
        /// </summary>
        private RenderableGridSimplifier gridSimplifier;
        /// <summary>
        /// Holds the current CoordinateTransformation; its PerformProjection is handed to both the
        /// simplifier and the samples renderer.
        /// </summary>
        private readonly CoordinateTransformationCache transformationCache;
        private Envelope envelope; // cached envelope, invalidate (set to null to recalculate) when transformation or data changes

        // cached minimum and maximum values, recalculated when data changes
        private double? minValue;
        private double? maxValue;

        // set when the render mode changes
        private IGridCoverageRenderer samplesRenderer;

        private RenderModeSamples renderMode;

        // as cache, invalidate (set to true) when projection or data changes
        private bool renderableGridDirty;

        /// <summary>
        /// Default OpenGL renderer, matching the Hardware default of renderTechnology.
        /// </summary>
        private IPrimitivesRenderer renderer = new OpenGLTaoRenderer();
        private PrimitivesRenderer renderTechnology = PrimitivesRenderer.Hardware;
        private bool renderAsynchronous = true;
        /// <summary>
        /// Created lazily on the first OnRender call.
        /// </summary>
        private AsyncOffscreenRenderer asyncRenderer;

        /// <summary>
        /// Setting RenderMode here also builds the initial point renderer, with 6 as its argument.
        /// </summary>
        public PointCloudLayer()
        {
            transformationCache = new CoordinateTransformationCache();
            RenderMode = RenderModeSamples.Point;
            renderableGridDirty = true;
        }

        /// <summary>
        /// Computed on first read after each invalidation, in transformed (map) coordinates.
        /// </summary>
        public override Envelope Envelope
        {
            get
            {
                return envelope ?? (envelope = GetEnvelope());
            }
        }

        /// <summary>
        /// Takes the bounding box of the raw sample X/Y values, then maps it through the
        /// transformation.
        /// </summary>
        private Envelope GetEnvelope()
        {
            lock (syncRoot)
            {
                var envelope = new Envelope();
                foreach (var sample in samples)
                {
                    envelope.ExpandToInclude(sample.X, sample.Y);
                }
                return TransformEnvelope(envelope);
            }
        }

        /// <summary>
        /// Transforms eight points of the box, the four corners and four edge midpoints, and
        /// returns the bounding box of the results. The midpoints catch edges that bow outward
        /// after projection, so the result is an approximation of the true extent.
        /// </summary>
        private Envelope TransformEnvelope(Envelope inputEnvelope)
        {
            if (CoordinateTransformation == null)
            {
                return inputEnvelope;
            }

            // Get extent
            var minX = inputEnvelope.MinX;
            var maxX = inputEnvelope.MaxX;
            var midX = 0.5*(minX + maxX);

            var minY = inputEnvelope.MinY;
            var maxY = inputEnvelope.MaxY;
            var midY = 0.5*(minY + maxY);

            // For a box (0,0)-(10,4) the points are (0,0), (5,0), (10,0), (10,2), (10,4), (5,4),
            // (0,4), (0,2).
            var cs = new[]
                         {
                             new Coordinate(minX, minY),
                             new Coordinate(midX, minY),
                             new Coordinate(maxX, minY),
                             new Coordinate(maxX, midY),
                             new Coordinate(maxX, maxY),
                             new Coordinate(midX, maxY),
                             new Coordinate(minX, maxY),
                             new Coordinate(minX, midY)
                         };

            // Transform extent, BEWARE: minX can go from + to - (e.g.: 178 -> -179)
            var transformedExtent = CoordinateTransformation.MathTransform.TransformList(cs.Select(c => new [] { c.X, c.Y}).ToList());

            var outputEnvelope = new Envelope();
            foreach (var transformedPoint in transformedExtent)
            {
                outputEnvelope.ExpandToInclude(new Coordinate(transformedPoint[0], transformedPoint[1]));
            }

            return outputEnvelope;
        }

        public override IFeatureProvider DataSource
        {
            get { return base.DataSource; }
            set
            {
                // The samples, the source and the caches change under the lock, so a render running
                // in the background never sees them half updated.
                lock (syncRoot)
                {
                    // change datasource: the old one's changes no longer reach this layer, and the
                    // extent and value range are those of the new one
                    if (base.DataSource != null)
                    {
                        base.DataSource.FeaturesChanged -= DataSourceOnFeaturesChanged;
                    }

                    // cleanup: without a source the layer has no samples to draw
                    if (value == null)
                    {
                        base.DataSource = null;
                        samples = new List<IPointValue>();
                        envelope = null;
                        minValue = maxValue = null;
                        return;
                    }

                    // A source whose features are not IPointValue is refused and the layer is left
                    // without a data source; the old handler was already detached above.
                    if (!typeof(IPointValue).IsAssignableFrom(value.FeatureType))
                    {
                        base.DataSource = null;
                        return;
                    }

                    base.DataSource = value;
                    envelope = null;
                    minValue = maxValue = null;

                    // initialize from datasource
                    if (base.DataSource != null)
                    {
                        // Detaching before attaching keeps exactly one subscription, even when the
                        // same source object is assigned again.
                        base.DataSource.FeaturesChanged -= DataSourceOnFeaturesChanged;
                        // Cast throws InvalidCastException if any feature is not an IPointValue;
                        // ToList takes a snapshot, so later changes reach the layer only through
                        // the event.
                        samples = base.DataSource.Features.Cast<IPointValue>().ToList();
                        base.DataSource.FeaturesChanged += DataSourceOnFeaturesChanged;
                    }

                    // don't set rendered envelope, use collection of IPointValue
                    renderableGridDirty = true;
                }
            }
        }

        /// <summary>
        /// Re-snapshots the features, marks the grid for rebuild, clears the envelope and
        /// recomputes min/max at once rather than lazily.
        /// </summary>
        private void DataSourceOnFeaturesChanged(object sender, EventArgs eventArgs)
        {
            lock (syncRoot)
            {
                samples = base.DataSource.Features.Cast<IPointValue>().ToList();
                renderableGridDirty = true;
                envelope = null;
                UpdateMinMaxValues();
            }
        }

        /// <summary>
        /// With no samples, both this and MaxDataValue return 0.
        /// </summary>
        public override double MinDataValue
        {
            get
            {
                // Min and max are computed together on first access. They are refreshed on feature
                // changes and when a new data source is assigned.
                if (!minValue.HasValue)
                {
                    UpdateMinMaxValues();
                }
                return minValue.Value;
            }
        }

        public override double MaxDataValue
        {
            get
            {
                if (!maxValue.HasValue)
                {
                    UpdateMinMaxValues();
                }
                return maxValue.Value;
            }
        }

        /// <summary>
        /// Both bounds come from one pass and are stored together, so neither is ever cached
        /// without the other.
        /// </summary>
        private void UpdateMinMaxValues()
        {
            double minimum;
            double maximum;
            UpdateMinMax(out minimum, out maximum);

            maxValue = maximum;
            minValue = minimum;
        }

        /// <summary>
        /// Example: values 3, -1, 7 give min -1 and max 7. An empty list gives 0 and 0.
        /// </summary>
        private void UpdateMinMax(out double min, out double max)
        {
            if (samples.Count == 0)
            {
                min = 0;
                max = 0;
                return;
            }

            // Seeding with the first sample, not with infinities, means the results are always
            // actual sample values.
            min = samples[0].Value;
            max = samples[0].Value;

            foreach (var pointValue in samples)
            {
                min = Math.Min(min, pointValue.Value);
                max = Math.Max(max, pointValue.Value);
            }
        }

        /// <summary>
        /// Hands OnRenderThreaded, the current Style and the RenderAsynchronous flag to the
        /// offscreen renderer, which calls back with its own theme and style.
        /// </summary>
        public override void OnRender(Graphics g, IMap map)
        {
            if (asyncRenderer == null)
            {
                asyncRenderer = new AsyncOffscreenRenderer(this);
            }
            asyncRenderer.OnRender(g, map, OnRenderThreaded, Style, RenderAsynchronous);
        }

            
        /// <summary>
        /// Runs the whole draw under syncRoot so samples, the simplifier and the renderer stay
        /// consistent for its duration.
        /// </summary>
        private void OnRenderThreaded(Graphics g, IMap map, ITheme localTheme, IStyle localStyle)
        {
            lock (syncRoot)
            {
                if (renderableGridDirty)
                {
                    gridSimplifier = new RenderableGridSimplifier(transformationCache.PerformProjection);
                    // Optimization is turned on automatically at 20000 samples or more, e.g.
                    // 25,000 samples gives true. This is checked only when the grid is rebuilt,
                    // and this code never turns it off.
                    if (!OptimizeRendering)
                        OptimizeRendering = samples.Count >= 20000;
                    renderableGridDirty = false;
                }

                try
                {
                    // The world rectangle is given as left, bottom (top minus height), map.Zoom as
                    // its width, and height.
                    renderer.BeginDraw(g, map.Size, new RectangleF((float)map.WorldLeft, (float)(map.WorldTop - map.WorldHeight), (float)map.Zoom, (float)map.WorldHeight));
                    OnRenderCore(localTheme, localStyle);
                    renderer.EndDraw();
                            
                }
                catch (InvalidOperationException e)
                {
                    // An InvalidOperationException from OpenGL switches to software rendering,
                    // logs it and requests another render. From any other renderer it is rethrown.
                    // The RenderTechnology setter takes syncRoot again on the same thread, which
                    // C# locks allow.
                    if (renderer is OpenGLTaoRenderer)
                    {
                        RenderTechnology = PrimitivesRenderer.Software;
                        log.ErrorFormat("Hardware (OpenGL) rendering failed, falling back to software rendering: {0}",
                                        e.Message);
                        RenderRequired = true;
                    }
                    else
                        throw;
                }
            }
        }

        [PropertyGrid]
        public bool RenderAsynchronous
        {
            get
            {
                return renderAsynchronous;
            }
            set
            {
                renderAsynchronous = value;
                // Reassigning the current value runs the RenderTechnology setter, which disposes
                // the renderer, creates a new one of the same kind and requests a render.
                RenderTechnology = RenderTechnology;
            }
        }

        [PropertyGrid]
        public RenderModeSamples RenderMode
        {
            get { return renderMode; }
            set
            {
                // Replacing samplesRenderer takes effect on the next draw, which RenderRequired
                // triggers.
                renderMode = value;

                switch (renderMode)
                {
                    case RenderModeSamples.Point:
                        samplesRenderer = new GridVertexPointCoverageRenderer(6);
                        break;
                    case RenderModeSamples.ColoredNumbers:
                        samplesRenderer = new GridLabelCoverageRenderer(GridElementType.Vertices, true);
                        break;
                    case RenderModeSamples.MonoNumbers:
                        samplesRenderer = new GridLabelCoverageRenderer(GridElementType.Vertices, false);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("value");
                }

                RenderRequired = true;
            }
        }

        /// <summary>
        /// Must run under syncRoot after the simplifier exists, as OnRenderThreaded ensures. When
        /// optimizing, the simplifier may return a reduced grid and, through ref, a matching
        /// reduced value list, so vertices and values stay aligned index by index.
        /// </summary>
        private void OnRenderCore(ITheme localTheme, IStyle localStyle)
        {
            IList<double> sampleValues = new ValuesSelector(samples);

            var grid = new SamplesRenderableGrid(samples);
            IRenderableGrid gridToRender = OptimizeRendering ? gridSimplifier.GetQuadTreeOptimizedGrid(this, grid, GridElementType.Vertices, 6,
                                                                          reduceValues: true,
                                                                          values: ref sampleValues) : grid;

            samplesRenderer.Render(renderer, gridToRender, transformationCache.PerformProjection, localTheme,
                                   sampleValues, localStyle as VectorStyle);
        }

        /// <summary>
        /// Exposes the samples only as vertices. Edge and cell counts stay 0 and no edge is
        /// blocked, while the other edge and cell queries throw, so only vertex-based rendering can
        /// use it.
        /// </summary>
        private class SamplesRenderableGrid : IRenderableGrid
        {
            private readonly IList<Coordinate> coordinates;

            public SamplesRenderableGrid(IList<IPointValue> samples)
            {
                coordinates = new CoordinateSelector(samples);
            }

            public IList<Coordinate> Vertices
            {
                get
                {
                    return coordinates;
                }
            }

            #region IRenderableGrid Members

            /// <summary>
            /// The private setter is never called, so this stays 0, as NumCells does.
            /// </summary>
            public int NumEdges { get; private set; }

            public bool IsEdgeBlocked(int edgeIndex)
            {
                return false;
            }

            public int NumCells { get; private set; }

            public int GetVertexFromIndexForEdge(int edgeIndex)
            {
                throw new NotImplementedException();
            }

            public int GetVertexToIndexForEdge(int edgeIndex)
            {
                throw new NotImplementedException();
            }

            public Coordinate GetCellCenter(int cellIndex)
            {
                throw new NotImplementedException();
            }

            public IList<int> GetCellIndicesForVertex(int vertexIndex)
            {
                throw new NotImplementedException();
            }

            public IList<int> GetVertexIndicesForCell(int cellIndex)
            {
                throw new NotImplementedException();
            }

            #endregion
        }
        
        [PropertyGrid]
        public PrimitivesRenderer RenderTechnology
        {
            get { return renderTechnology; }
            // The lock is the one a background render holds, so the renderer is never swapped
            // mid-draw.
            set
            {
                // Taking the lock the draw holds means the renderer is never disposed or swapped
                // in the middle of a draw.
                lock (syncRoot)
                {
                    // The current renderer is disposed before its replacement is created. An
                    // undefined value throws after the old renderer is already disposed.
                    if (renderer != null)
                        renderer.Dispose();
                    renderTechnology = value;

                    switch (value)
                    {
                        case PrimitivesRenderer.Software:
                            renderer = new WorldToScreenRendererWrapper(new GdiPrimitivesRenderer());
                            break;
                        case PrimitivesRenderer.Hardware:
                            renderer = new OpenGLTaoRenderer();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("value");
                    }
                    RenderRequired = true;
                }
            }
        }

        [PropertyGrid]
        public bool OptimizeRendering { get; set; }

        public override ICoordinateTransformation CoordinateTransformation
        {
            get
            {
                return base.CoordinateTransformation;
            }
            set
            {
                // A new transformation updates the projection cache, forces a grid rebuild and
                // envelope recalculation, and requests a redraw.
                lock (syncRoot)
                {
                    base.CoordinateTransformation = value;
                    transformationCache.SetTransformation(value);
                    renderableGridDirty = true;
                    envelope = null;
                    RenderRequired = true;
                }
            }
        }

        public override void Dispose(bool disposeDataSource)
        {
            // Releases the offscreen renderer and the primitives renderer and sets each field to
            // null, so a repeated call skips them, then disposes the base layer.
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
