/*
 * Smooths the sample values that fall inside mask polygons, for either a point cloud or the first
 * component of a coverage, and publishes the result through a new output provider. OnExecute turns
 * the main input into parallel lists of coordinates, values and inside-polygon flags, then hands
 * them to Smooth. It wraps the returned values in a fresh point cloud or a cloned coverage. Smooth
 * runs IterationCount passes of inverse distance weighting over the flagged samples, averaging
 * each sample with its interpolated value, while OperationType narrows which flagged samples may
 * change. The three settable parameters are read during execution, so they must be set before it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using log4net;
using NetTopologySuite.Extensions;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Geometries;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Data.Providers;
using DelftTools.Functions;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Smooths the values of a coverage or point cloud at the samples that lie inside the
    /// polygons of the input 'Mask', using inverse distance weighting of neighbouring samples.
    /// Note that:
    /// - the coverage and  the sample polygons should have the same coordinate system
    /// - the number of independent contiguous parts of the mask polygon is unlimited   
    /// - the set coordinate system of the feature provider will NOT be verified.
    /// </summary>
    [Entity(FireOnCollectionChange = false)]
    public class SmoothingOperation : SpatialOperation
    {
        /// <summary>
        /// Exponent passed to the neighbour graph's interpolation; ValidateExponent accepts only
        /// values strictly between 0 and 10.
        /// </summary>
        private double inverseDistanceWeightExponent;
        /// <summary>
        /// Number of smoothing passes; zero or a negative count makes Smooth return the input
        /// values unchanged.
        /// </summary>
        private int iterationCount;
        private OverwriteType operationType; 

        /// <summary>
        /// Chooses which masked samples Smooth may rewrite: only those holding a value, only those
        /// holding the missing marker, or all of them. The Description texts supply display names.
        /// </summary>
        public enum OverwriteType
        {
            [Description("Where Not Missing")]
            WhereNotMissing,
            [Description("Where Missing")]
            WhereMissing,
            [Description("All")]
            All
        } ;

        public virtual double InverseDistanceWeightExponent
        {
            get { return inverseDistanceWeightExponent; }
            set
            {
                inverseDistanceWeightExponent = value;
                SetDirty();
            }
        } 

        public virtual int IterationCount
        {
            get { return iterationCount; }
            set
            {
                iterationCount = value;
                SetDirty();
            }
        }

        public virtual OverwriteType OperationType
        {
            get { return operationType; }
            set
            {
                operationType = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Registers the main input first and the mask input second; both accept any IFeature type,
        /// and the actual type is checked in OnExecute.
        /// </summary>
        public SmoothingOperation()
        {

            Inputs.Add(new SpatialOperationData(this)
                           {
                               Name = MainInputName,
                               FeatureType = typeof(IFeature)
                           });
            
            Inputs.Add(new SpatialOperationData(this)
                           {
                               Name = MaskInputName,
                               FeatureType = typeof(IFeature)
                           });

        }

        protected override void OnExecute()
        {
            IList<double> values;
            IList<bool> mask;

            // The provider's declared feature type picks the branch; a type that is neither a
            // point value nor a coverage ends in the NotSupportedException below.
            if (typeof(IPointValue).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // source is a point cloud 
                var pointValues = MainInput.Provider.Features.Cast<IPointValue>().ToList();
                var points = pointValues.Select(p => new Coordinate(p.X, p.Y)).ToList();
                values = pointValues.Select(p => p.Value).ToList();
                mask = Enumerable.Repeat(false, values.Count).ToList();
                for (int i = 0; i < mask.Count; i++)
                {
                    foreach (var polygon in Polygons)
                    {
                        // The cheap envelope test runs before the exact polygon test; a point
                        // inside any polygon is flagged, and overlapping polygons just set the
                        // same flag again.
                        if (polygon.EnvelopeInternal.Contains(points[i])
                            && polygon.Contains(pointValues[i].Geometry))
                        {
                            mask[i] = true;
                        }

                    }
                }

                // NaN is the missing marker here, so only NaN samples count as missing for
                // OperationType and Average.
                var newValues = Smooth(points, values, mask, double.NaN);

                // The output is a new point cloud built from the same coordinates in input order,
                // so index i of the result matches sample i of the input.
                Output.Provider = new PointCloudFeatureProvider
                                       {
                                           PointCloud = new PointCloud
                                                            {
                                                                PointValues = Enumerable.Range(0, points.Count).Select(i =>
                                                                    new PointValue
                                                                        {
                                                                            X = points[i].X,
                                                                            Y = points[i].Y,
                                                                            Value = newValues[i]
                                                                        }).ToList<IPointValue>(),
                                                                CoordinateSystem = CoordinateSystem
                                                            },
                                           CoordinateSystem = CoordinateSystem
                                       };
            }
            else if (typeof(ICoverage).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // Only the first feature of the provider and the first component of its coverage
                // are smoothed.
                var sourceCoverage = MainInput.Provider.GetFeature(0) as ICoverage;
                double noDataValue = 0;
                values = sourceCoverage.Components[0].Values.Cast<double>().ToList();
                var points = new List<Coordinate>();
                mask = Enumerable.Repeat(false, values.Count).ToList();
                for (int i = 0; i < values.Count; i++)
                {
                    // Sample i of the component values is located at the coordinate returned for
                    // index i, which keeps points, values and mask aligned by index.
                    var point = FeatureProviderMask.GetCoverageLocation(sourceCoverage, i);
                    points.Add(point);
                    foreach (var polygon in Polygons)
                    {
                        if (polygon.EnvelopeInternal.Contains(point)
                            && polygon.Contains(new Point(point)))
                        {
                            mask[i] = true;
                        }

                    }
                }

                // The component's no-data value becomes the missing marker used by Smooth.
                noDataValue = (double)sourceCoverage.Components[0].NoDataValue;
                var newValues = Smooth(points, values, mask, noDataValue);

                // The source coverage is cloned so the input is left as it is. Smooth returns a
                // list as long as the input values, so Any is false only for an empty component,
                // which leaves the clone untouched.
                var outputCoverage = (ICoverage)sourceCoverage.Clone();
                if (newValues.Any())
                    outputCoverage.SetValues(newValues);
                Output.Provider = new CoverageFeatureProvider()
                                       {
                                           Coverage = outputCoverage,
                                           CoordinateSystem = CoordinateSystem
                                       };
            }
            else
            {
                throw new NotSupportedException(
                    "Cannot smooth input of this type: " + MainInput.Provider.FeatureType);
            }

        }

        /// <summary>
        /// Smooth a series of points using inverse distance weight (idw) interpolation of neighbouring points.
        /// http://en.wikipedia.org/wiki/Inverse_distance_weighting
        /// </summary>
        /// <param name="points"></param>
        /// <param name="values"></param>
        /// <param name="mask">Optional list of bools that determines if value should be overwritten</param>
        /// <param name="noDataValue"></param>
        /// <returns></returns>
        private IList<double> Smooth(IList<Coordinate> points, IList<double> values, IList<bool> mask, double noDataValue)
        {
            // Without a mask every sample is eligible.
            if (mask == null)
            {
                mask = Enumerable.Range(0, points.Count).Select(i => true).ToList();
            }

            if (points.Count != mask.Count || points.Count != values.Count)
            {
                throw new ArgumentException("All lists should have same length");
            }

            // create a neighboursgraph and copy of the values 
            var validIndices = Enumerable.Range(0, mask.Count).Where(i => mask[i]).ToList();

            var neighboursGraph = new NeighboursGraph(validIndices.Select(i => points[i]).ToArray());
            var validValues = new List<double>(validIndices.Select(i => values[i]));
            var newValues = new List<double>(validIndices.Select(i => values[i]));
            // OperationType clears flags in the caller's own mask list. A value counts as missing
            // when it equals noDataValue, or when both are NaN, because NaN never compares equal
            // to itself. All leaves the mask as it is.
            switch (OperationType)
            {
                case OverwriteType.WhereNotMissing:
                    for (int i = 0; i < points.Count; i++)
                    {
                        if (values[i] == noDataValue || double.IsNaN(values[i]) && double.IsNaN(noDataValue))
                        {
                            mask[i] = false;
                        }
                    }
                    break;
                case OverwriteType.WhereMissing:
                    for (int i = 0; i < points.Count; i++)
                    {
                        if (!(values[i] == noDataValue || double.IsNaN(values[i]) && double.IsNaN(noDataValue)))
                        {
                            mask[i] = false;
                        }
                    }
                    break;
            }

            // Each pass reads only validValues from the previous pass and writes newValues, so
            // updates inside one pass do not affect one another. The copy at the end of the pass
            // makes them visible to the next pass.
            for (var j = 0; j < IterationCount; j++)
            {

                for (int i = 0; i < validIndices.Count; i++)
                {
                    if (mask[validIndices[i]])
                    {
                        double idw = neighboursGraph.GetIdwInterpolatedValue(points[validIndices[i]], validValues,
                                                                             InverseDistanceWeightExponent, noDataValue);

                        // The sample moves halfway toward its interpolated value: a current value
                        // of 4 and an interpolation of 6 give 5. A missing current value is
                        // replaced by the interpolation outright.
                        idw = Average(validValues[i], idw, noDataValue);

                        newValues[i] = idw;
                    }
                }

                validValues = new List<double>(newValues);
            }

            // Samples outside the mask keep their original values; only the positions listed in
            // validIndices are overwritten.
            var outputValues = new List<double>(values);
            for (int i = 0; i < validIndices.Count; i++)
            {
                outputValues[validIndices[i]] = newValues[i];
            }
            return outputValues;
        }

        /// <summary>
        /// Mean of two values that ignores a missing one. With a missing, b is returned; with b
        /// missing, a is returned; so two missing inputs give b, itself missing. NaN no-data is
        /// tested with IsNaN because an equality test would never match it.
        /// </summary>
        private static double Average(double a, double b, double noDataValue)
        {
            if (double.IsNaN(noDataValue))
            {
                if (double.IsNaN(a))
                    return b;
                if (double.IsNaN(b))
                    return a;
            }
            else
            {
                if (a == noDataValue)
                    return b;
                if (b == noDataValue)
                    return a;

            }
            return (a + b) / 2;
        }

        /// <summary>
        /// Accepts exponents in the open range from 0 to 10; both bounds are excluded.
        /// </summary>
        public static bool ValidateExponent(double value)
        {
            return value > 0.0 && value < 10.0;
        }

        /// <summary>
        /// A valid iteration count is at least one.
        /// </summary>
        public static bool ValidateIterationCount(int value)
        {
            return value > 0;
        }
    }
}
