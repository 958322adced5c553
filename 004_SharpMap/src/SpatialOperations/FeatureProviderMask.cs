using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DelftTools.Functions;
using DelftTools.Utils.Collections.Extensions;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Extensions.Networks;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using SharpMap.Api;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.Utilities;
using SharpMap.Utilities.SpatialIndexing;
using Rectangle=System.Drawing.Rectangle;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Represents a mask of a set of points and/or polygons which can be used to spatially filter a <see cref="ICoverage"/>, or a set of features in an <see cref="IFeatureProvider"/>
    /// </summary>
    public class FeatureProviderMask
    {
        public FeatureProviderMask()
        {
            FilterInterior = true;
            Polygons = new List<Polygon>();
            Points = new List<Point>();
            RelativeSnappingDistance = 1e-5d; // 1 part in a hundred thousand when hit testing
        }
        
        /// <summary>
        /// The set of polygons that should be used to mask the feature provider.
        /// </summary>
        public IList<Polygon> Polygons { get; set; }
        
        /// <summary>
        /// The set of points that should be used to mask the feature provider.
        /// </summary>
        public IList<Point> Points { get; set; }
        
        /// <summary>
        /// Set to true to filter the area outside the polygons on application to a coverage, and false to filter the area inside the polygons. 
        /// </summary>
        public bool FilterInterior
        {
            private get; set;
        }
        
        /// <summary>
        /// The relative (bounding box-relative) distance for which points are considered close enough to the mask to warrant applying a method and thus ignoring floating point rounding errors.
        /// 
        /// This is expressed as a value relative to the size of the bounding box as disproportionate stretching in a certain dimension may reduce accuracy.
        /// </summary>
        public double RelativeSnappingDistance { get; set; }

        /// <summary>
        /// Two points match when their squared separation is at most RelativeSnappingDistance
        /// squared times the squared length of the coordinate-wise sum. Example: (100,0) and
        /// (100.001,0) with 1e-5 give 1e-6 &lt;= 1e-10*40000.4, so they match. The tolerance grows
        /// with distance from the origin, and near the origin only exact matches pass.
        /// </summary>
        private bool EqualCoordinates(Coordinate c1, Coordinate c2)
        {
            // Get average size of dimensions for relative scale
            double dx = c1.X - c2.X;
            // The sums give the scale for the relative tolerance. Two points mirrored through the
            // origin have a zero sum, so they never match unless both sit at the origin.
            double sumX = c1.X + c2.X;
            double dy = c1.Y - c2.Y;
            double sumY = c1.Y + c2.Y;
            // Square to avoid needing sqrt operation and keep everything positive
            return dx*dx + dy*dy <=
                   RelativeSnappingDistance*RelativeSnappingDistance*(sumX*sumX +
                                                                      sumY*sumY);
        }
        
        /// <summary>
        /// Applies the mask to a <see cref="ICoverage"/> so that for all data points which are either inside or outside the mask, the specified value will be applied.
        /// </summary>
        /// <param name="coverage">The coverage that the mask will be applied to.</param>
        /// <param name="innerValuesAction">An action that is applied to the values and locations inside the mask.</param>
        /// <param name="outerValuesAction">An action that is applied to the values and locations outside the mask.</param>
        /// <exception cref="NotImplementedException">Thrown when the coverage type is not recognised.</exception>
        public void ApplyToCoverage<T>(ICoverage coverage, Func<Coordinate, T, T> innerValuesAction, Func<Coordinate, T, T> outerValuesAction = null)
            where T : IConvertible
        {
            // Set up function delegates so that the algorithm can operate on any coverage type
            Func<ICoverage, int, Coordinate> locationTransform;
            Func<ICoverage, int, T> getCoverageValue;
            Action<ICoverage, int, T> setCoverageValue;
            // This throws NotImplementedException for coverage types with no location delegate,
            // before any value is changed.
            InitialiseAccessDelegates(coverage, out locationTransform, out getCoverageValue, out setCoverageValue);

            // With points in the mask only the point pass runs, and it counts values inside a
            // polygon as inside too, so each value gets one action.
            if (Polygons.Any() && !Points.Any())
            {
                ApplyPolygonMaskToCoverage(coverage, innerValuesAction, outerValuesAction, locationTransform,
                                           getCoverageValue, setCoverageValue);
            }
            if (Points.Any())
            {
                ApplyPointMaskToCoverage(coverage, innerValuesAction, outerValuesAction, locationTransform,
                                         getCoverageValue,
                                         setCoverageValue);
            }
        }

        private void ApplyPointMaskToCoverage<T>(ICoverage coverage, Func<Coordinate, T, T> innerValuesAction,
                                                 Func<Coordinate, T, T> outerValuesAction,
                                                 Func<ICoverage, int, Coordinate> locationTransform,
                                                 Func<ICoverage, int, T> getCoverageValue,
                                                 Action<ICoverage, int, T> setCoverageValue)
            where T : IConvertible
        {
            Envelope boundingBox = null;
            if (Points.Any())
            {
                // This envelope is only a cheap pre-test before the per-point comparison. It is
                // widened by more than the snapping distance of its points, so a value just outside
                // it is still compared with the points on its edge.
                boundingBox = new Envelope(Points.Min(e => e.X),
                                           Points.Max(e => e.X),
                                           Points.Min(e => e.Y),
                                           Points.Max(e => e.Y));
                boundingBox.ExpandBy(3 * RelativeSnappingDistance * Points.Max(e => Math.Abs(e.X) + Math.Abs(e.Y)));
            }

            // When FilterInterior is false the two actions swap roles. The "inner" action then
            // runs on values that match no mask point.
            var actualInnerValuesAction = FilterInterior ? innerValuesAction : outerValuesAction;
            var actualOuterValuesAction = FilterInterior ? outerValuesAction : innerValuesAction; 
            
            // Count the number of values
            int nValues = coverage.Components[0].Values.Count;
            
            // The coordinates are cached once so the per-value comparison does not rebuild them
            // for every coverage value.
            var cachedCoordinates = Points.Select(p => p.Coordinate).ToList();
            var polygonXs = Polygons.Select(p => p.Coordinates.Select(c => c.X).ToArray()).ToList();
            var polygonYs = Polygons.Select(p => p.Coordinates.Select(c => c.Y).ToArray()).ToList();
            
            // Loop through all the values
            for (int i = 0; i < nValues; i++)
            {
                // Get the location
                var valueCoordinate = locationTransform(coverage, i);

                var inside = false;
                // A null envelope only happens when Points is empty. In that case every value
                // counts as outside.
                if (boundingBox == null || boundingBox.Contains(valueCoordinate))
                {
                    inside = cachedCoordinates.Any(c => EqualCoordinates(c, valueCoordinate));
                }
                for (int p = 0; !inside && p < Polygons.Count; p++)
                {
                    inside = Polygons[p].EnvelopeInternal.Contains(valueCoordinate) &&
                             PointInPolygon.IsPointInPolygon(valueCoordinate.X, valueCoordinate.Y, Polygons[p].NumPoints, polygonXs[p], polygonYs[p]);
                }

                // Each value is read and written back only when its action is non-null. A null
                // action leaves those values untouched.
                if (actualInnerValuesAction != null && inside)
                {
                    T innerVal = getCoverageValue(coverage, i);
                    setCoverageValue(coverage, i, actualInnerValuesAction(valueCoordinate, innerVal));
                }
                
                if (actualOuterValuesAction != null && !inside)
                {
                    T outerVal = getCoverageValue(coverage, i);
                    setCoverageValue(coverage, i, actualOuterValuesAction(valueCoordinate, outerVal));
                }
            }
        }

        private void ApplyPolygonMaskToCoverage<T>(ICoverage coverage, Func<Coordinate, T, T> innerValuesAction,
                                                   Func<Coordinate, T, T> outerValuesAction,
                                                   Func<ICoverage, int, Coordinate> locationTransform,
                                                   Func<ICoverage, int, T> getCoverageValue,
                                                   Action<ICoverage, int, T> setCoverageValue) where T : IConvertible
        {
            // Envelopes are cached in the same order as Polygons. The loop below indexes them by a
            // counter that must stay in step with the foreach over Polygons.
            var polygonBoundingBoxes = Polygons.Select(p => p.EnvelopeInternal).ToList();


            // The union envelope lets most values outside every polygon skip the per-polygon
            // tests.
            Envelope boundingBox = null;
            if (polygonBoundingBoxes.Any())
            {
                boundingBox = new Envelope(polygonBoundingBoxes.Min(e => e.MinX),
                                           polygonBoundingBoxes.Max(e => e.MaxX),
                                           polygonBoundingBoxes.Min(e => e.MinY),
                                           polygonBoundingBoxes.Max(e => e.MaxY));
            }
            var actualInnerValuesAction = FilterInterior ? innerValuesAction : outerValuesAction;
            var actualOuterValuesAction = FilterInterior ? outerValuesAction : innerValuesAction; 
            
            // Count the number of values
            int nValues = coverage.Components[0].Values.Count;

            // Cache the polygon points in a Euclidean XY cartesean coordinate system
            var polygonXs = new Dictionary<Polygon, double[]>();
            // The X and Y arrays are kept per polygon because IsPointInPolygon takes separate
            // coordinate arrays. Polygon.Coordinates also includes the coordinates of any holes,
            // in the same sequence.
            var polygonYs = new Dictionary<Polygon, double[]>();
            foreach (Polygon p in Polygons)
            {
                polygonXs[p] = p.Coordinates.Select(c => c.X).ToArray();
                polygonYs[p] = p.Coordinates.Select(c => c.Y).ToArray();
            }
            // Loop through all the values
            for (int i = 0; i < nValues; i++)
            {
                // Get the location
                Coordinate valueCoordinate = locationTransform(coverage, i);
                bool isInAPolygon = false;
                if ((boundingBox == null || boundingBox.Contains(valueCoordinate)))
                {
                    // The counter is incremented even when the envelope test fails, so it always
                    // matches the current polygon.
                    int polygonId = 0;
                    foreach (Polygon polygon in Polygons)
                    {
                        // Check envelope first
                        if (polygonBoundingBoxes[(polygonId++)].Contains(valueCoordinate))
                        {
                            isInAPolygon = PointInPolygon.IsPointInPolygon(valueCoordinate.X, valueCoordinate.Y,
                                                                           polygon.NumPoints,
                                                                           polygonXs[polygon],
                                                                           polygonYs[polygon]);
                            // The first polygon that contains the value decides. Overlapping
                            // polygons are not counted twice.
                            if (isInAPolygon)
                            {
                                break;
                            }
                        }
                    }
                }

                // These branches are mutually exclusive, so each value gets at most one action
                // from this pass.
                if (actualInnerValuesAction != null && isInAPolygon)
                {
                    T innerVal = getCoverageValue(coverage, i);
                    setCoverageValue(coverage, i, actualInnerValuesAction(valueCoordinate, innerVal));
                }
                
                if (actualOuterValuesAction != null && !isInAPolygon)
                {
                    T outerVal = getCoverageValue(coverage, i);
                    setCoverageValue(coverage, i, actualOuterValuesAction(valueCoordinate, outerVal));
                }
            }
        }

        /// <summary>
        /// Filter the given coverage by applying a mask consisting only of polygons.
        /// 
        /// Applies only to coordinates within the polygons and return the values of these coordinates in an enumerator.
        /// </summary>
        /// <param name="coverage">The <see cref="ICoverage"/> that is to be filtered.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> object corresponding all coordinates that match the filter conditions.</returns>
        public IEnumerable<Coordinate> FilterCoverageByPolygons(ICoverage coverage)
        {
            // Helper methods to be able to more easily handle strong typing when dealing with generic coverage data types
            Func<ICoverage, int, Coordinate> locationTransform;
            Func<ICoverage, int, double> getCoverageValue;
            Action<ICoverage, int, double> setCoverageValue;
            InitialiseAccessDelegates(coverage, out locationTransform, out getCoverageValue, out setCoverageValue);
            
            // A single count is reused both as the list capacity and as the range bound for the
            // no-polygon case.
            int nCoverageValues = coverage.GetValues().Count; // to avoid re-enumerating coverage count can be saved
            var toReturn = new List<Coordinate>(nCoverageValues);
            if (Polygons.Any())
            {
                // The inner action only records a copy of the location, with the value stored in
                // Z, and returns the value unchanged. The setter is a no-op, so the coverage itself
                // is never modified here. If FilterInterior is false the roles swap, and the values
                // outside the polygons are collected instead.
                ApplyPolygonMaskToCoverage(coverage, (c, v) => { toReturn.Add(new CoordinateZ(c.X, c.Y, v)); return v;}, (c, v) => v,
                    locationTransform, getCoverageValue, (cov, index, v) => { });
            }
            else {
                // With no polygons, every coverage value is returned with its value stored in Z.
                toReturn.AddRange(Enumerable.Range(0, nCoverageValues).Select(i =>
                {
                    Coordinate location = locationTransform(coverage, i);
                    // A copy gets the value in Z, so the coverage's own coordinates (a network
                    // location's or a grid vertex) stay as they are.
                    return (Coordinate)new CoordinateZ(location.X, location.Y, getCoverageValue(coverage, i));
                }));
            }
            return toReturn;
        }

        /// <summary>
        /// Filter the given features by applying a mask consisting only of polygons.
        /// </summary>
        /// <param name="featureProvider">The <see cref="IFeatureProvider"/> that is to be filtered.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> object corresponding to all features that match the filter conditions.</returns>
        /// <remarks>Ideally, this method should take an interface of type IFeature instead of IFeatureProvider, but IFeature doesn't 
        /// specify its own geometry type which is needed to select the correct filtering method.</remarks>
        public IEnumerable<IFeature> FilterFeatures(IFeatureProvider featureProvider)
        {
            // Both filters enumerate this list. When FilterInterior is true, the polygon and point
            // results are concatenated, each feature once.
            var fullFeaturesList = featureProvider.Features.OfType<IFeature>()
                .ToList(); // copy the list, since the enumerable will otherwise get enumerated twice and will be altered during the first iteration
            if (FilterInterior)
            {
                return FilterFeaturesByPolygons(fullFeaturesList, featureProvider.FeatureType)
                    .Concat(FilterFeaturesByPoints(fullFeaturesList, featureProvider.FeatureType)).Distinct();
            }
            // When filtering the exterior, the two filters are chained. A feature is returned only
            // if it lies outside every polygon and also matches no mask point.
            return FilterFeaturesByPoints(FilterFeaturesByPolygons(fullFeaturesList, featureProvider.FeatureType).ToList(), featureProvider.FeatureType);
        }

        private IEnumerable<IFeature> FilterFeaturesByPolygons(IList<IFeature> features, Type featureType)
        {
            if (Polygons.Any())
            {
                // Point-value features are tested against the polygon envelope first and the exact
                // geometry only after that. Other features use the full Contains test directly.
                if (typeof(IPointValue).IsAssignableFrom(featureType)) 
                {
                    // features are a collection of points (e.g a PointFeatureProvider)
                    foreach (var pointValue in features.Cast<IPointValue>())
                    {
                        // Contains from NetTopologySuite excludes points that lie exactly on the
                        // polygon boundary. Those points are treated as outside.
                        if (Polygons.Any(p => p.EnvelopeInternal.Contains(pointValue.X, pointValue.Y) && p.Contains(pointValue.Geometry)))
                        {
                            if (FilterInterior)
                            {
                                yield return pointValue;
                            }
                        }
                        else if (!FilterInterior)
                        {
                            yield return pointValue;
                        }
                    }
                }
                else
                {
                    foreach (var feature in features)
                    {
                        if (Polygons.Any(p => p.Contains(feature.Geometry)))
                        {
                            if (FilterInterior)
                            {
                                yield return feature;
                            }
                        }
                        else if (!FilterInterior)
                        {
                            yield return feature;
                        }
                    }
                }
            }
            else if (!FilterInterior)
            {
                foreach (var feature in features)
                {
                    yield return feature;
                }
            }
        }

        private IEnumerable<IFeature> FilterFeaturesByPoints(IList<IFeature> features, Type featureType)
        {
            if (Points.Any())
            {
                var cachedCoordinates =
                    Points.Select(p => p.Coordinate).ToList();
                var boundingBox = new Envelope(cachedCoordinates.Min(e => e.X),
                                                  cachedCoordinates.Max(e => e.X),
                                                  cachedCoordinates.Min(e => e.Y),
                                                  cachedCoordinates.Max(e => e.Y));

                // These points are built from X and Y only, so any Z value on the feature is
                // ignored in the comparison.
                if (typeof(IPointValue).IsAssignableFrom(featureType))
                {
                    // features are a collection of points (e.g a PointFeatureProvider)
                    foreach (var pointValue in features.Cast<IPointValue>())
                    {
                        var equalCoordinate =
                            new Func<Coordinate, bool>(
                                c => EqualCoordinates(c, new Coordinate(pointValue.X, pointValue.Y)));
                        if ((boundingBox == null || boundingBox.Contains(pointValue.X, pointValue.Y)) && cachedCoordinates.Any(equalCoordinate))
                        {
                            if (FilterInterior)
                            {
                                yield return pointValue;
                            }
                        }
                        else if (!FilterInterior)
                        {
                            yield return pointValue;
                        }
                    }
                }
                else
                {
                    // Only point geometries can match a mask point; the others never do, so they
                    // are kept when filtering the exterior.
                    foreach (var feature in features)
                    {
                        var equalCoordinate =
                            new Func<Coordinate, bool>(c => EqualCoordinates(c, feature.Geometry.Coordinate));
                        if (feature.Geometry is IPoint && (boundingBox == null || boundingBox.Contains(feature.Geometry.Coordinate.X, feature.Geometry.Coordinate.Y)) && cachedCoordinates.Any(equalCoordinate))
                        {
                            if (FilterInterior)
                            {
                                yield return feature;
                            }
                        }
                        else if (!FilterInterior)
                        {
                            yield return feature;
                        }
                    }
                }
            }
            else if (!FilterInterior)
            {
                foreach (var feature in features)
                {
                    yield return feature;
                }
            }
        }


        /// <summary>
        /// Only the single nearest location is set. If the coverage has no values, nothing changes.
        /// For unstructured grid coverages, the index comes from the grid lookup instead.
        /// </summary>
        public static void SetNearestPointValue<T>(ICoverage coverage, Coordinate point, T value, ICoordinateSystem coordinateSystem)
            where T : IConvertible
        {
            // Set up function delegates so that the algorithm can operate on any coverage type 
            Func<ICoverage, int, Coordinate> locationTransform;
            Func<ICoverage, int, T> getCoverageValue;
            Action<ICoverage, int, T> setCoverageValue;
            InitialiseAccessDelegates(coverage, out locationTransform, out getCoverageValue, out setCoverageValue);

            var nearestIndex = GetNearestFeatureIndex(coverage, point, coordinateSystem, locationTransform);
            if (nearestIndex != -1)
            {
                setCoverageValue(coverage, nearestIndex, value);
            }
        }

        /// <summary>
        /// Returns -1 when no value is found. The strict less-than test keeps the lowest index when
        /// distances tie.
        /// </summary>
        private static int GetNearestFeatureIndex(ICoverage coverage, Coordinate point, ICoordinateSystem coordinateSystem,
                                                  Func<ICoverage, int, Coordinate> locationTransform)
        {
            if (coverage is UnstructuredGridCoverage)
            {
                // The grid's own lookup decides the result here, and no distance comparison is
                // made.
                return ((UnstructuredGridCoverage) coverage).GetFeatureIndexAtCoordinate(point);
            }
            
            int nValues = coverage.Components[0].Values.Count;
            double nearestDistance = double.MaxValue;
            int nearestPointIndex = -1;
            
            for (int i = 0; i < nValues; i++)
            {
                Coordinate covCoordinate = locationTransform(coverage, i);

                double curDistance;
                
                if (coordinateSystem != null)
                {
                    // Transform the current coordinates and the newly specified ones to ellipsoidal coordinates in order to measure the distance in meters
                    curDistance = GeodeticDistance.Distance(coordinateSystem, covCoordinate, point);
                }
                else
                {
                    // The squared distance is enough for ranking, since squaring keeps the order
                    // of non-negative distances. The geodetic branch yields real distances
                    // instead; the two are never mixed within one call.
                    curDistance = (covCoordinate.X - point.X)*(covCoordinate.X - point.X) + (covCoordinate.Y - point.Y)*(covCoordinate.Y - point.Y);
                }
                if (curDistance < nearestDistance)
                {
                    nearestDistance = curDistance;
                    nearestPointIndex = i;
                }
            }
            return nearestPointIndex;
        }

        /// <summary>
        /// Network coverages are checked first, and only then the unstructured grid types. An
        /// unsupported type throws instead of returning null.
        /// </summary>
        public static Coordinate GetCoverageLocation(ICoverage coverage, int i)
        {
            if (coverage is INetworkCoverage)
            {
                return GetNetworkCoverageLocation(coverage, i);
            }
            if (coverage is UnstructuredGridVertexCoverage)
            {
                return GetUnstructuredGridVertexCoverageLocation(coverage, i);
            }
            if (coverage is UnstructuredGridCellCoverage)
            {
                return GetUnstructuredGridCellCoverageLocation(coverage, i);
            }
            if (coverage is UnstructuredGridFlowLinkCoverage)
            {
                return GetUnstructuredGridFlowLinkCoverageLocation(coverage, i);
            }
            if (coverage is IDiscreteGridPointCoverage)
            {
                return GetDiscreteGridPointCoverageLocation(coverage, i);
            }
            throw new NotImplementedException(string.Format(Properties.Resources.FeatureProviderMask_SpatialDataTypeNotSupported, coverage.GetType()));
        }

        private static void InitialiseAccessDelegates<T>(ICoverage coverage, out Func<ICoverage, int, Coordinate> locationTransform, out Func<ICoverage, int, T> getCoverageValue, out Action<ICoverage, int, T> setCoverageValue) where T : IConvertible
        {
            locationTransform = null;
            getCoverageValue = GetCoverageValueSingleArgument<T>;
            setCoverageValue = SetCoverageValueSingleArgument;
            // Only the three unstructured subtypes get a location delegate. Any other
            // UnstructuredGridCoverage leaves locationTransform null, and later callers will fail
            // on it.
            if (coverage is UnstructuredGridCoverage)
            {
                if (coverage is UnstructuredGridVertexCoverage)
                {
                    locationTransform = GetUnstructuredGridVertexCoverageLocation;
                }
                if (coverage is UnstructuredGridCellCoverage)
                {
                    locationTransform = GetUnstructuredGridCellCoverageLocation;
                }
                if (coverage is UnstructuredGridFlowLinkCoverage)
                {
                    locationTransform = GetUnstructuredGridFlowLinkCoverageLocation;
                }
            }
            else if (coverage is INetworkCoverage)
            {
                locationTransform = GetNetworkCoverageLocation;
            }
            else if (coverage is IDiscreteGridPointCoverage)
            {
                locationTransform = GetDiscreteGridPointCoverageLocation;
                // Discrete grids store values in two dimensions, so a flat index is mapped to row
                // and column. All other supported types use a single index.
                getCoverageValue = GetCoverageValueTwoArguments<T>;
                setCoverageValue = SetCoverageValueTwoArguments;
            }
            else
            {
                throw new NotImplementedException(string.Format(Properties.Resources.FeatureProviderMask_SpatialDataTypeNotSupported, coverage.GetType()));
            }
        }
        // These 4 methods represent coverage value access using 1 or 2 dimensions
        private static void SetCoverageValueSingleArgument<T>(ICoverage cov, int i, T value) where T : IConvertible
        {
            cov.Components[0].Values[new[] {i}] = value;
        }
        
        private static T GetCoverageValueSingleArgument<T>(ICoverage cov, int i) where T : IConvertible
        {
            return (T) cov.Components[0].Values[new[] {i}];
        }
        
        private static void SetCoverageValueTwoArguments<T>(ICoverage cov, int i, T value) where T : IConvertible
        {
            var fixedSize = cov.Arguments[1].FixedSize;
            // The flat index is split row-major on the size of the second argument. Example: with
            // FixedSize 4, i = 9 gives indices [2, 1].
            int fstCoordinateIndex = i/fixedSize;
            int sndCoordinateIndex = i - fstCoordinateIndex*cov.Arguments[1].FixedSize;
            cov.Components[0].Values[new[] {fstCoordinateIndex, sndCoordinateIndex}] = value;
        }
        
        private static T GetCoverageValueTwoArguments<T>(ICoverage cov, int i) where T : IConvertible
        {
            int fixedSize = cov.Arguments[1].FixedSize;
            int fstCoordinateIndex = i/fixedSize;
            int sndCoordinateIndex = i - fstCoordinateIndex*cov.Arguments[1].FixedSize;
            return (T) cov.Components[0].Values[new[] {fstCoordinateIndex, sndCoordinateIndex}];
        }

        /// <summary>
        /// Gets the coordinate corresponding to the point in a DiscreteGridPointCoverage
        /// </summary>
        /// <param name="coverage">The coverage</param>
        /// <param name="i">The index</param>
        /// <returns>The coordinate</returns>
        private static Coordinate GetDiscreteGridPointCoverageLocation(ICoverage coverage, int i)
        {
            var discreteGridPointCoverage = coverage as IDiscreteGridPointCoverage;
            return null == discreteGridPointCoverage ? null : new Coordinate(discreteGridPointCoverage.X.Values[i], discreteGridPointCoverage.Y.Values[i]);
        }

        /// <summary>
        /// Gets the location of the i-th sample in the network coverage
        /// </summary>
        /// <param name="coverage">the network coverage</param>
        /// <param name="i">the index</param>
        /// <returns>the location of the sample</returns>
        private static Coordinate GetNetworkCoverageLocation(ICoverage coverage, int i)
        {
            // Network values are addressed through their network location. The coordinate is taken
            // as the first coordinate of that location's geometry.
            INetworkLocation networkLocation = (INetworkLocation) coverage.Arguments[0].Values[i];
            return networkLocation.Geometry.Coordinate;
        }
        
        /// <summary>
        /// Gets the location of the i-th vertex in the unstructured grid coverage
        /// </summary>
        /// <param name="coverage">the vertex grid coverage</param>
        /// <param name="i">the index</param>
        /// <returns>the location of the sample</returns>
        private static Coordinate GetUnstructuredGridVertexCoverageLocation(ICoverage coverage, int i)
        {
            // The argument value is the vertex number in the grid, not the flat position i.
            int vertexIndex = (int) coverage.Arguments[0].Values[i];
            return ((UnstructuredGridCoverage) coverage).Grid.Vertices[vertexIndex];
        }
        
        /// <summary>
        /// Gets the location of the i-th cell in the unstructured grid coverage
        /// </summary>
        /// <param name="coverage">the vertex grid coverage</param>
        /// <param name="i">the index</param>
        /// <returns>the location of the sample</returns>
        private static Coordinate GetUnstructuredGridCellCoverageLocation(ICoverage coverage, int i)
        {
            int cellIndex = (int) coverage.Arguments[0].Values[i];
            return ((UnstructuredGridCoverage) coverage).Grid.Cells[cellIndex].Center;
        }
        
        /// <summary>
        /// Gets the location of the i-th flowlink in the unstructured grid coverage
        /// </summary>
        /// <param name="coverage">the vertex grid coverage</param>
        /// <param name="i">the index</param>
        /// <returns>the location of the sample</returns>
        private static Coordinate GetUnstructuredGridFlowLinkCoverageLocation(ICoverage coverage, int i)
        {
            int flowLinkIndex = (int) coverage.Arguments[0].Values[i];
            UnstructuredGrid grid = ((UnstructuredGridCoverage) coverage).Grid;
            // A flow link's location is taken as the centre of its edge.
            return UnstructuredGridExtensions.GetEdgeCenter(grid.FlowLinks[flowLinkIndex].Edge, grid);
        }
    }
}
