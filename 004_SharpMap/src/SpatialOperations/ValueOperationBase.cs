/*
 * Base for operations that combine each input value inside the mask with a value computed from its
 * location. OnExecute builds a mask from the polygons and points. For a point cloud input it
 * clones all values and rewrites the ones the mask selects. For a coverage input it clones the
 * first feature and applies the combination through the mask. Derived classes supply the location
 * value through GetValueForFeature, and Evaluate combines the two values according to
 * OperationType.
 */
using System;
using System.Linq;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Geometries;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using SharpMap.Utilities;

namespace SharpMap.SpatialOperations
{
    public abstract class ValueOperationBase : SpatialOperation
    {
        private PointwiseOperationType operationType;

        protected ValueOperationBase()
        {
            Inputs.Add(new SpatialOperationData(this) { Name = MainInputName, FeatureType = typeof(IFeature) });
            Inputs.Add(new SpatialOperationData(this) { Name = MaskInputName, FeatureType = typeof(IFeature) });
        }

        /// <summary>
        /// Changing the combination marks the operation dirty so it is recomputed.
        /// </summary>
        public virtual PointwiseOperationType OperationType
        {
            get
            {
                return operationType;
            }
            set
            {
                operationType = value;
                SetDirty();
            }
        }

        protected override void OnExecute()
        {
            var filter = new FeatureProviderMask
                             {
                                 Polygons = Polygons.ToList(),
                                 Points = Points.ToList()
                             };

            // Values are cloned into a new point cloud, so rewriting them in place leaves the
            // input untouched; the output then holds every cloned value, with only the masked ones
            // changed.
            if (typeof(IPointValue).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // manual clone to prevent issues after multiple executes
                var pc = new PointCloud { PointValues = MainInput.Provider.Features.Cast<IPointValue>().Select(pv => (IPointValue)pv.Clone()).ToList(), CoordinateSystem = CoordinateSystem };
                var originalPointCloudFeatureProvider = new PointCloudFeatureProvider { PointCloud = pc, CoordinateSystem = CoordinateSystem };

                foreach (IPointValue pv in filter.FilterFeatures(originalPointCloudFeatureProvider).Cast<IPointValue>())
                {
                    // Double.NaN is passed as the no-data value, and NaN compares unequal to
                    // everything, so the no-data checks in Evaluate never match here: Add and the
                    // like always apply, and OverwriteWhereMissing always keeps the original.
                    pv.Value = Evaluate(pv.Value, GetValueForFeature(pv.X, pv.Y), Double.NaN, OperationType);
                }

                Output.Provider = originalPointCloudFeatureProvider;
                return;
            }

            if (typeof(ICoverage).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // Only the first feature of the provider is used; if it is not an ICoverage, no
                // output provider is set.
                var original = MainInput.Provider.GetFeature(0) as ICoverage;

                if (original != null)
                {
                    var result = (ICoverage)original.Clone();
                    var noDataValue = result.Components[0].NoDataValue;

                    filter.ApplyToCoverage<double>(result,
                        (c, v) => Evaluate(v, GetValueForFeature(c.X, c.Y), (double)noDataValue, OperationType)
                    );

                    Output.Provider = new CoverageFeatureProvider
                    {
                        Coverage = result,
                        CoordinateSystem = CoordinateSystem
                    };
                }
            }
        }

        /// <summary>
        /// Values equal to noDataValue pass through unchanged except under Overwrite and
        /// OverwriteWhereMissing; for example with no-data -999, Add with mask value 5 turns 3 into
        /// 8 but leaves -999 as is, and Divide by a mask value of 0 yields -999.
        /// </summary>
        public static double Evaluate(double originalValue, double maskValue, double noDataValue, PointwiseOperationType operationType)
        {
            switch (operationType)
            {
                case PointwiseOperationType.Overwrite:
                    return maskValue;
                case PointwiseOperationType.OverwriteWhereMissing:
                    return originalValue != noDataValue ? originalValue : maskValue;
                case PointwiseOperationType.Add:
                    return originalValue == noDataValue ? originalValue : originalValue + maskValue;
                case PointwiseOperationType.Subtract:
                    return originalValue == noDataValue ? originalValue : originalValue - maskValue;
                case PointwiseOperationType.Multiply:
                    return originalValue == noDataValue ? originalValue : originalValue * maskValue;
                case PointwiseOperationType.Divide:
                    return originalValue == noDataValue ? originalValue : (maskValue != 0 ? originalValue / maskValue : noDataValue);
                case PointwiseOperationType.Maximum:
                    return originalValue == noDataValue ? originalValue : Math.Max(originalValue, maskValue);
                case PointwiseOperationType.Minimum:
                    return originalValue == noDataValue ? originalValue : Math.Min(originalValue, maskValue);
                default:
                    throw new NotImplementedException("Operation not supported");
            }
        }

        /// <summary>
        /// Supplies the mask value at the given coordinates, which Evaluate combines with the
        /// original value.
        /// </summary>
        protected abstract double GetValueForFeature(double x, double y);
    }
}
