using System;
using System.Collections.Generic;
using System.ComponentModel;
using GeoAPI.Extensions.Coverages;
using log4net;
using DelftTools.Utils.Aop;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using System.Linq;
using GeoAPI.Extensions.Feature;
using DelftTools.Utils.Collections.Generic;
using NetTopologySuite.Geometries;
using PointCloud = NetTopologySuite.Extensions.Coverages.PointCloud;
using NetTopologySuite.Extensions.Properties;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// ContourOperation: Operation that adds the discretized points of a sampling grid located on contours within specified polygons.
    /// The <see cref="DesiredSampleSpacing"/> is used to split the contour segments into smaller segments to add grid points.
    /// </summary>
    [Entity]
    public class ContourOperation : SampleSpatialOperation
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ContourOperation));

        /// <summary>
        /// Caps the amount of points to be generated.
        /// </summary>
        public const int maxGeneratedPoints = 20000;

        /// <summary>
        /// Zero marks spacing as unset; the setter refuses it so SetDirty is not raised for it.
        /// </summary>
        private double sampleSpacing; // should not be used directly, always use getter/setter

        /// <summary>
        /// Initializes a new instance of the <see cref="ContourOperation"/> class without main input.
        /// </summary>
        protected ContourOperation() // cloning or serialization only
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContourOperation"/> class with or without main input.
        /// </summary>
        /// <param name="hasMainInput"></param>
        public ContourOperation(bool hasMainInput)
            : base(hasMainInput)
        {
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MaskInputName,
                FeatureType = typeof(IFeature)
            });
        }

        #region Properties

        /// <summary>
        /// When set, the operation will generate point at the indicated interval on the contour. Used
        /// e.g. when refining channels.
        /// </summary>
        public virtual double DesiredSampleSpacing
        {
            get
            {
                return sampleSpacing;
            }
            set
            {
                // Zero is ignored and the old spacing stays in place. Negative values are stored
                // but turn off refinement in GetPoints.
                if (value == 0)
                {
                    return;
                }

                sampleSpacing = value;
                // if parameters change, it outputs should be marked dirty
                SetDirty();
            }
        }

        private double defaultValue;

        /// <summary>
        /// Default value to be passed to an interpolation operation
        /// </summary>
        public virtual double DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                // if parameters change, it outputs should be marked dirty
                defaultValue = value;
                // The output is marked dirty even when the value has not changed.
                SetDirty();
            }
        }

        #endregion

        /// <summary>
        /// Gets the points on contours where sample values can be specified or updated
        /// </summary>
        /// <returns>All point locations with the default value</returns>
        public override IEnumerable<IPointValue> GetPoints()
        {
            var result = new List<IPointValue>();

            // loop over all contours (polygon holes and polygon exteriors and macro polylines)
            foreach (var contour in Contours)
            {
                // Each contour gives its start point and the points between, and its last
                // coordinate unless that is already there, as on a closed ring where it repeats the
                // first. A contour with fewer than two coordinates adds nothing.
                for (var i = 0; i < contour.Coordinates.Length - 1; i++)
                {
                    // add point at contour
                    var contourPointStart = contour.Coordinates[i];
                    var contourPointEnd = contour.Coordinates[i + 1];
                    result.Add(new PointValue()
                    {
                        X = contourPointStart.X,
                        Y = contourPointStart.Y,
                        Value = DefaultValue
                    });

                    // add grid layer points
                    // create an lineStringSegment with the exact distance of the two contour points
                    // create a LengthIndexedLine and calculate the new points on it with a index distance of DesiredSampleSpacing
                    // add the new points to the list
                    var distance = contourPointStart.Distance(contourPointEnd);
                    // Segments no longer than the spacing keep only their start point.
                    if (DesiredSampleSpacing > 0 && distance > DesiredSampleSpacing)
                    {
                        // This is the fewest points that keep every gap at most the spacing. For
                        // example, distance 10 and spacing 3 give ceil(7/3) = 3 points.
                        var numberOfIntermediatePoints = Math.Ceiling((distance - DesiredSampleSpacing) / DesiredSampleSpacing);
                        // The points are spread evenly instead of sitting at exact spacing steps.
                        // With distance 10 and 3 points, the step is 10/4 = 2.5, giving points at
                        // 2.5, 5 and 7.5.
                        var actualSampleSpacing = distance / (numberOfIntermediatePoints + 1);

                        var lineSegment = new LineString(new[] { contourPointStart, contourPointEnd });
                        var indexedLine = new NetTopologySuite.LinearReferencing.LengthIndexedLine(lineSegment);
                        for (var j = 1; j <= numberOfIntermediatePoints; j++)
                        {
                            // The index stops below the full distance, so the segment end is never
                            // added twice. It is added as the start of the next segment.
                            double equalSpacingIndex = (actualSampleSpacing * j);
                            var newPoint = indexedLine.ExtractPoint(equalSpacingIndex);
                            result.Add(new PointValue()
                            {
                                X = newPoint.X,
                                Y = newPoint.Y,
                                Value = DefaultValue
                            });
                        }
                    }
                }

                var last = contour.Coordinates.Last();
                if (!result.Any(p => p.X == last.X && p.Y == last.Y))
                {
                    result.Add(new PointValue { X = last.X, Y = last.Y, Value = DefaultValue });
                }
            }

            return result;
        }

        /// <summary>
        /// Check whether the assigned sampleSpacing if numOfSamples per operation is not exceeded
        /// </summary>
        /// <param name="userDistance">User specified sample spacing</param>
        /// <param name="geometries">Geometries to check sample spacing for</param>
        /// <returns>True/False if valid according to maxGeneratedPoints</returns>
        public static bool ValidateSampleDistance(double userDistance, IEnumerable<IFeature> geometries)
        {
            // LinearReferencing.LengthIndexedLine class calculates spacing as length/index, so same formula here
            var validSampleDistance = userDistance > 0
                                      && geometries.All(g => (g.Geometry.Length / userDistance) <= maxGeneratedPoints);

            if (!validSampleDistance)
            {
                Log.ErrorFormat(Resources.ContourOperation_ValidateSampleDistance_Invalid_sample_distance__number_of_samples_per_operation_is_limited_to__0_, maxGeneratedPoints);
            }

            return validSampleDistance;
        }
    }
}
