using GeoAPI.Extensions.Coverages;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Operatation that copies all spatial data
    /// </summary>
    public class CopyToSpatialDataOperation : SpatialOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyToSpatialDataOperation"/> class.
        /// </summary>
        public CopyToSpatialDataOperation()
        {
            Inputs.Add(new SpatialOperationData(this)
            {
                Name = MainInputName,
                FeatureType = typeof(ICoverage)
            });
        }

        /// <summary>
        /// Execution logic of the operation that must be implemented in inheritting types
        /// </summary>
        protected override void OnExecute()
        {
            // For any other feature type, or when no coverage is found, the output provider is
            // left untouched.
            if (!typeof (ICoverage).IsAssignableFrom(MainInput.Provider.FeatureType))
            {
                // copy only of type ICoverage, return and output empty data set
                return;
            }

            // Only the first feature is copied.
            var mainCoverage = MainInput.Provider.GetFeature(0) as ICoverage;
            if (mainCoverage == null)
            {
                return;
            }

            // The clone keeps later changes to the output away from the input coverage.
            var clonedCoverage = (ICoverage) mainCoverage.Clone();

            Output.Provider = new CoverageFeatureProvider
            {
                Coverage = clonedCoverage,
                CoordinateSystem = CoordinateSystem
            };
        }

        /// <summary>
        /// Gets a value indicating whether this operation starts a new set of operations.
        /// </summary>
        /// <remarks>Returns <value>true</value> in this case.</remarks>
        public override bool StartsNewSet
        {
            // The output is a full copy, so it does not depend on earlier operations.
            get { return true; }
        }
    }
}
