using System.Collections.Generic;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using GeoAPI.Extensions.Feature;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using DelftTools.Utils.Collections.Generic;
using NetTopologySuite.Extensions.Coverages;
using PointCloud = NetTopologySuite.Extensions.Coverages.PointCloud;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// SampleSpatialOperation: Operation that adds sample values
    /// </summary>
    public abstract class SampleSpatialOperation : SpatialOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SampleSpatialOperation"/> class.
        /// </summary>
        protected SampleSpatialOperation()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SampleSpatialOperation"/> class.
        /// </summary>
        /// <param name="hasMainInput">Whether or not this operation has a main input</param>
        protected SampleSpatialOperation(bool hasMainInput)
        {
            // The flag is set before the input is added, so StartsNewSet and OnExecute agree with
            // the inputs list from construction on.
            HasMainInput = hasMainInput;

            //add a geometry input as main input, when mainInput is true
            if (HasMainInput)
            {
                // Only operations with a main input get a point cloud input; without one the
                // output holds just the generated points.
                Inputs.Add(new SpatialOperationData(this)
                {
                    Name = MainInputName,
                    FeatureType = typeof(IPointValue)   // point cloud
                });
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not this spatial operation has a main input.
        /// </summary>
        public virtual bool HasMainInput { get; protected set; }

        /// <summary>
        /// Gets the points to be added to the main input
        /// </summary>
        /// <returns>Point values to be added to main input</returns>
        public abstract IEnumerable<IPointValue> GetPoints();

        /// <summary>
        /// Execution logic of the operation that must be implemented in inheritting types
        /// </summary>
        protected override void OnExecute()
        {
            // The query is deferred, so GetPoints runs only when the list below is built. Each
            // point is cloned so the output never shares point objects with the inputs.
            IEnumerable<IPointValue> pointsToAdd = GetPoints().Select(p => (IPointValue)p.Clone()); // clone to be sure

            // Input points come first and new points follow, so the output count is the input
            // count plus the GetPoints count. Input points are cloned as well.
            Output.Provider = new PointCloudFeatureProvider
            {
                PointCloud = new PointCloud
                {
                    PointValues = !HasMainInput 
                        ? pointsToAdd.ToList() // no input, return the points themselves
                        // combine input and current results
                        // - new points will be appended to the point cloud
                        : MainInput.Provider.Features.Cast<IPointValue>().Select(p => (IPointValue)p.Clone()).Concat(pointsToAdd).ToList(),
                    CoordinateSystem = CoordinateSystem
                },
                CoordinateSystem = CoordinateSystem
            };
        }

        /// <summary>
        /// Gets a properly initialized empty provider to be used by child classes
        /// </summary>
        /// <returns>Empty provider with a point cloud; <c>null</c> is never returned</returns>
        protected override IFeatureProvider GetEmptyProviderOrNull()
        {
            // A point cloud with no values, never null, so callers can read the output before the
            // first run.
            return new PointCloudFeatureProvider()
            {
                PointCloud = new PointCloud(),
                CoordinateSystem = CoordinateSystem
            };
        }

        /// <summary>
        /// Gets a value indicating whether this operation starts a new set of operations.
        /// </summary>
        /// <remarks>Returns <value>true</value> when there is no main input.</remarks>
        public override bool StartsNewSet
        {
            // output of this operation independent of previous operations,
            // so new set of operation starts after this operation
            get { return !HasMainInput; }
        }
    }
}
