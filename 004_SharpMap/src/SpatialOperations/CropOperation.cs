using System.Collections.Generic;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Coverages;
using DelftTools.Utils.Aop;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Geometries;
using GeoAPI.Extensions.Feature;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using PointCloud = NetTopologySuite.Extensions.Coverages.PointCloud;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// CropOperation: Crops main input data with a mask of one or more provided polygons
    /// </summary>
    [Entity]
    public class CropOperation : SpatialOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CropOperation"/> class.
        /// </summary>
        public CropOperation()
        {
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MainInputName,
                FeatureType = typeof(IFeature) // point cloud, coverage or file (geometry)
            });
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MaskInputName,
                FeatureType = typeof(IFeature) // optional mask input
            });
        }

        /// <summary>
        /// Execution logic of the operation that must be implemented in inheritting types
        /// </summary>
        protected override void OnExecute()
        {
            Crop(new FeatureProviderMask { Polygons = Polygons.ToList(), Points = Points.ToList() });
        }

        private void Crop(FeatureProviderMask filter)
        {
            // The checks run from the most specific type to the least, because coverages and point
            // values are also features. A provider whose type matches none of them leaves the
            // output unchanged.
            if (typeof(ICoverage).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                CropCoverage(filter);
                return;
            }

            if (typeof(IPointValue).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                CropPointCloud(filter);
                return;
            }

            if (typeof(IFeature).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // Features are cloned so the cropped output never shares objects with the main
                // input.
                Output.Provider = new FeatureCollection(filter.FilterFeatures(MainInput.Provider).Select(p => (IFeature)p.Clone()).ToList(), MainInput.Provider.FeatureType)
                { CoordinateSystem = CoordinateSystem };
            }
        }

        private void CropPointCloud(FeatureProviderMask filter)
        {
            Output.Provider = new PointCloudFeatureProvider
            {
                PointCloud = new PointCloud
                {
                    // add list to new PointCloud
                    PointValues = filter.FilterFeatures(MainInput.Provider).Cast<IPointValue>().Select(c => (IPointValue)c.Clone()).ToList(),
                    CoordinateSystem = CoordinateSystem
                },
                CoordinateSystem = CoordinateSystem
            }; 
        }

        private void CropCoverage(FeatureProviderMask filter)
        {
            // parameter store was used to obtain IFunction. This is not our
            // responsibility, so we assume MainParameter is of IFunction type here.
            var coverage = MainInput.Provider.GetFeature(0) as ICoverage;
            if (coverage != null)
            {
                // Cells outside the mask are set to this value. The cast assumes the first
                // component has a double no-data value.
                var noDataValue = (double)coverage.Components[0].NoDataValue;

                // clone the coverage because crop creates a new coverage
                var croppedCoverage = (ICoverage)coverage.Clone();

                // Values inside the mask are kept as they are. Only the clone is changed, so the
                // input coverage is left intact.
                filter.ApplyToCoverage<double>(croppedCoverage, (c, v) => v, (c, v) => noDataValue);//return NoDataValue outside filter

                // add list to new CoverageFeatureProvider
                Output.Provider = new CoverageFeatureProvider
                {
                    Coverage = croppedCoverage,
                    CoordinateSystem = CoordinateSystem
                };
            }
        }
    }
}
