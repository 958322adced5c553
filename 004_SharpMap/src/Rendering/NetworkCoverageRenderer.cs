/*
 * Holds the base and location renderers for network coverages drawn as map features.
 * GetRenderedCoverage narrows a time-dependent coverage to one time. It either retargets an
 * existing DateTime value filter in place or takes a time-filtered coverage from FilterTime.
 * NetworkCoverageLocationRenderer reads the already-filtered RenderedCoverage from the layer's
 * data source and keeps only locations the layer returns for the map envelope. It then draws each
 * kept location with a style chosen from its value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Functions.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Layers;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    public abstract class NetworkCoverageRenderer : IFeatureRenderer
    {
        public abstract bool Render(IFeature feature, Graphics g, ILayer layer);
        public abstract IEnumerable<IFeature> GetFeatures(IGeometry geometry, ILayer layer);

        public abstract IEnumerable<IFeature> GetFeatures(Envelope box, ILayer layer);
        
        /// <summary>
        /// A coverage that is not time-dependent is returned unchanged. A time-dependent one is
        /// returned as the same instance when a DateTime value filter can be retargeted; otherwise
        /// FilterTime's result is returned.
        /// </summary>
        protected INetworkCoverage GetRenderedCoverage(INetworkCoverage networkCoverage, DateTime time)
        {
            if (networkCoverage.IsTimeDependent)
            {
                // Retargeting is only tried when some filter already uses a DateTime variable or
                // the coverage has a parent. Otherwise the code goes straight to FilterTime.
                if (networkCoverage.Filters.Any(f => f.Variable is Variable<DateTime>) ||
                    networkCoverage.Parent != null /* function sets */)
                {
                    var variableValueFilter =
                        networkCoverage.Filters.OfType<IVariableValueFilter>().FirstOrDefault(
                            f => f.Variable is Variable<DateTime>);
                    // Without a DateTime value filter to retarget, a filtered copy is made below.
                    if (variableValueFilter != null)
                    {
                        // This changes the filter on the coverage passed in, not on a copy, and
                        // expects Values to hold at least one entry.
                        variableValueFilter.Values[0] = time;

                        return networkCoverage; // chosen not to filter for performance.
                    }
                }
                return (INetworkCoverage) networkCoverage.FilterTime(time); // perf!
            }

            return networkCoverage;
        }

        public IGeometry GetRenderedFeatureGeometry(IFeature feature, ILayer layer)
        {
            // With no transformation, the feature's own geometry instance is returned.
            if (layer.CoordinateTransformation != null)
            {
                // slow...too slow!
                return GeometryTransform.TransformGeometry(feature.Geometry, layer.CoordinateTransformation.MathTransform);
            }
            else
            {
                return feature.Geometry;
            }
        }

    }

    class NetworkCoverageLocationRenderer : NetworkCoverageRenderer
    {
        /// <summary>
        /// A single static factory, used only to turn a query envelope into a geometry.
        /// </summary>
        private static IGeometryFactory geometryFactory = new NetTopologySuite.Geometries.GeometryFactory();

        public override bool Render(IFeature feature, Graphics g, ILayer layer)
        {
            // These casts require a NetworkCoverageLocationLayer whose DataSource is a
            // NetworkCoverageFeatureCollection; any other pairing throws InvalidCastException.
            var networkCoverageLocationLayer = (NetworkCoverageLocationLayer) layer;
            var networkCoverageFeatureCollection = (NetworkCoverageFeatureCollection) layer.DataSource;
            var coverage = networkCoverageFeatureCollection.RenderedCoverage;
            var mapWindow = layer.Map.Envelope;    
            
            // A time-dependent coverage with no time values has nothing to draw, and it returns
            // true like the other exits.
            if (coverage.IsTimeDependent && coverage.Time.AllValues.Count == 0)
            {
                return true;
            }

            // Values and locations are matched by position, so the two arrays are expected to line
            // up one to one.
            var timeFilteredValues = coverage.GetValues(); //already filtered
            var locations = coverage.Locations.Values.ToArray();

            if (timeFilteredValues.Count == 0)
            {
                // no value to render, no need to go on
                return true;
            }

            // get features in current map extent
            var featuresInMap = new HashSet<IFeature>(networkCoverageLocationLayer.GetFeatures(mapWindow));

            for (var valueIndex = 0; valueIndex < locations.Length; valueIndex++)
            {
                var location = locations[valueIndex]; // all locations locations will be rendered

                // The set holds what the layer returns for the map envelope, so the lookup needs
                // those features to be the same location objects, or equal to them.
                if (!featuresInMap.Contains(location))
                {
                    // location is not visible on map
                    continue;
                }

                var value = timeFilteredValues[valueIndex];
                // The value is cast to double, so it must be stored as a double. With a theme the
                // style depends on the value; without one the layer's single style is used.
                var style = GetStyle(networkCoverageLocationLayer, (double) value);
                var geometryToRender = GetRenderedFeatureGeometry(location, layer);

                // Each visible location is drawn on its own, with its own style and, where set,
                // its transformed geometry.
                VectorRenderingHelper.RenderGeometry(g, layer.Map, geometryToRender, style, null, true);
            }
            return true;
        }

        private static VectorStyle GetStyle(VectorLayer locationLayer, double value)
        {
            if (locationLayer.Theme != null)
                return (VectorStyle) locationLayer.Theme.GetStyle(value);
            else
                return locationLayer.Style;
        }

        public override IEnumerable<IFeature> GetFeatures(Envelope box, ILayer layer)
        {
            // Envelope queries are passed to the layer's own GetFeatures as a polygon built from
            // the box.
            return layer.GetFeatures(geometryFactory.ToGeometry(box), false);
        }

        public override IEnumerable<IFeature> GetFeatures(IGeometry geometry, ILayer layer)
        {
            // A geometry query is reduced to its bounding envelope. Features inside that envelope
            // are returned even when they do not touch the geometry itself.
            return GetFeatures(geometry.EnvelopeInternal, layer);
        }
    }
}
