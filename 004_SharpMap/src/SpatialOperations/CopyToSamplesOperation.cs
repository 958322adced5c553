using System;
using System.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using DelftTools.Utils.Aop;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Utils.Collections.Generic;
using PointCloud = NetTopologySuite.Extensions.Coverages.PointCloud;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// CopyToSamplesOperation: Operation copies main coverage as point cloud within optionally passed polygon masks.
    /// </summary>
    [Entity]
    public class CopyToSamplesOperation : SampleSpatialOperation
    {
        /// <summary>
        /// Base(false) skips the point cloud main input; the coverage is added here in its place.
        /// </summary>
        public CopyToSamplesOperation()
            : base(false) // no samples input
        {
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MainInputName,
                FeatureType = typeof(ICoverage)
            });
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MaskInputName,
                FeatureType = typeof(IFeature) // optional mask input
            });
            // This is set after the inputs are built, so the base constructor adds no point cloud
            // input. OnExecute is overridden here, so the base combining logic is not used.
            HasMainInput = true; //semantic input is coverage in this case
        }

        private ISpatialOperationData CoverageInput
        {
            get { return this.GetInput(MainInputName); }
        }

        /// <summary>
        /// Gets the points to be added to the main input
        /// </summary>
        /// <returns>Point values to be added to main input</returns>
        public override IEnumerable<IPointValue> GetPoints()
        {
            // FilterInterior keeps only the values inside the mask polygons.
            var filter = new FeatureProviderMask
            {
                FilterInterior = true,
                Polygons = Polygons.ToList(),
            };

            // parameter store was used to obtain IFunction. This is not our
            // responsibility, so we assume MainParameter is of IFunction type here.
            var coverage = CoverageInput.Provider.GetFeature(0) as ICoverage;
            if (coverage != null)
            {
                // Only the first component's no-data list is checked. A cell whose value is a
                // no-data value produces no sample.
                return filter.FilterCoverageByPolygons(coverage).Where(c => !coverage.Components[0].NoDataValues.Contains(c.Z))
                                .Select(c => new PointValue
                                {
                                    X = c.X,
                                    Y = c.Y,
                                    Value = c.Z
                                })
                                .ToList();
            }

            // When the feature is not a coverage, the result is empty, and the output is an empty
            // point cloud.
            return Enumerable.Empty<IPointValue>();
        }

        /// <summary>
        /// Execution logic of the operation that must be implemented in inheritting types
        /// </summary>
        protected override void OnExecute()
        {
            Output.Provider = new PointCloudFeatureProvider
            {
                // add list to new PointCloud
                PointCloud = new PointCloud
                {
                    PointValues = GetPoints().ToList(),
                    CoordinateSystem = CoordinateSystem
                },
                CoordinateSystem = CoordinateSystem
            };
        }

        /// <summary>
        /// Gets a value indicating whether this operation starts a new set of operations.
        /// </summary>
        /// <remarks>Returns <value>true</value> in this case.</remarks>
        public override bool StartsNewSet
        {
            // output of this operation independent of previous operations,
            // so new set of operation starts after this operation
            get { return true;}
        }
    }
}
