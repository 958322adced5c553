using System;
using System.Linq;
using DelftTools.Utils.Aop;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using log4net;
using NetTopologySuite.Geometries;
using SharpMap.Data.Providers;
using SharpMap.Utilities;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Erase operation modifies incoming vector features based on a selection of features from the mask:
    /// for point mask it removes/erases all features which lay within distance from the given point, 
    /// for lines it selects features which intersect with the line, and for polygons - all features or their parts 
    /// which are within the polygon are removed.
    /// </summary>
    [Entity]
    public class EraseOperation : SpatialOperation
    {
        private ILog log = LogManager.GetLogger(typeof(EraseOperation));

        public EraseOperation()
        {
            Inputs.Add(new SpatialOperationData(this) { Name = MainInputName, FeatureType = typeof(IFeature) });
            Inputs.Add(new SpatialOperationData(this) { Name = MaskInputName, FeatureType = typeof(IFeature) });
        }

        protected override void OnExecute()
        {
            // FilterInterior is off, so selection goes by envelope overlap and line features are
            // kept or dropped whole, never cut.
            Erase(new FeatureProviderMask
                             {
                                 Polygons = Polygons.ToList(),
                                 Points = Points.ToList(),
                                 FilterInterior = false //data is selected based on the overlap of the envelopes, no partial line features
                             });
        }

        private void Erase(FeatureProviderMask filter)
        {
            // Coverage is tested before point values and plain features, because the plain feature
            // test would match those types as well.
            if (typeof (ICoverage).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                EraseCoverage(filter);
                return;
            }

            if (typeof(IPointValue).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                ErasePointCloud(filter);
                return;
            }

            if (typeof(IFeature).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // Features are cloned so that the output never shares feature objects with the
                // main input.
                Output.Provider = new FeatureCollection(filter.FilterFeatures(MainInput.Provider).Select(p => (IFeature)p.Clone()).ToList(), MainInput.Provider.FeatureType)
                    {CoordinateSystem = CoordinateSystem};
            }
        }

        private void ErasePointCloud(FeatureProviderMask filter)
        {
            // The surviving point values are cloned into a new point cloud, so the input cloud
            // stays untouched.
            Output.Provider = new PointCloudFeatureProvider
                                  {
                                      PointCloud = new NetTopologySuite.Extensions.Coverages.PointCloud
                                                       {
                                                           PointValues = filter.FilterFeatures(MainInput.Provider).Cast<IPointValue>().Select(pv => (IPointValue)pv.Clone()).ToList(),
                                                           CoordinateSystem = CoordinateSystem
                                                       },
                                      CoordinateSystem = CoordinateSystem
                                  };
        }

        private void EraseCoverage(FeatureProviderMask filter)
        {
            // Only the first feature of the provider is taken as the coverage; if it is not a
            // coverage, no output is set.
            var original = MainInput.Provider.GetFeature(0) as ICoverage;

            if (original != null)
            {
                // Erasing means writing the first component's no-data value into cells under the
                // mask; cells outside it keep their value.
                var noDataValue = (double) original.Components[0].NoDataValue;
                // The coverage is cloned first so that the mask is applied to a copy and the input
                // coverage is left as it was.
                var result = (ICoverage)original.Clone();

                filter.ApplyToCoverage<double>(result,
                    (c, v) => v,
                    (c, v) => noDataValue
                );

                Output.Provider = new CoverageFeatureProvider
                                      {
                                          Coverage = result,
                                          CoordinateSystem = CoordinateSystem
                                      };
            }
        }
    }
}
