/*
 * Writes one value into a copy of a coverage at the grid point nearest a given coordinate. The
 * result goes out as a new feature provider. OnExecute takes the first feature of the main input
 * and clones it. If the input and output coordinate systems differ, it converts X and Y into the
 * coverage's CoordinateSystem, then writes Value at the nearest point. Changing X, Y or Value
 * calls SetDirty, so the output is rebuilt on the next execution.
 */
using System;
using System.Linq;
using DelftTools.Functions.Filters;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Data;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Geometries;
using log4net;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using SharpMap.SpatialOperations.FeatureProviderMasks;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Overwrites the grid values at a certain coordinate 
    /// </summary>
    [Entity]
    public class OverwriteValueOperation : SpatialOperation
    {
        /// <summary>
        /// One logger is shared by all instances and is used only to report failed coordinate
        /// transformations.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(OverwriteValueOperation));
        #region Instantiate
        /// <summary>
        /// Declares the single main input, which must be a coverage; OnExecute reads feature 0 of
        /// it.
        /// </summary>
        public OverwriteValueOperation()
        {
            // update the operations
            Inputs.Add(new SpatialOperationData(this) { Name = MainInputName, FeatureType = typeof(ICoverage) });
        }
        #endregion
        #region Fields

        /// <summary>
        /// Local var for X
        /// </summary>
        private double x;

        /// <summary>
        /// Local var for Y
        /// </summary>
        private double y;

        /// <summary>
        /// Local var for valueToSet 
        /// </summary>
        private double valueToSet;

        /// <summary>
        /// When null, X and Y are taken as already in the operation's CoordinateSystem and no
        /// transformation is done.
        /// </summary>
        private ICoordinateSystem inputCoordinateSystem;

        #endregion
        #region Properties
        public virtual double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
                // Marks the operation for re-execution, so a moved point is written on the next
                // run.
                SetDirty();
            }
        }

        public virtual double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
                SetDirty();
            }
        }

        public virtual double Value
        {
            get
            {
                return valueToSet;
            }
            set
            {
                valueToSet = value;
                SetDirty();
            }
        }
        
        /// <summary>
        /// Coordinate system of the X and Y points of this operation.
        /// The output coordinate system of the entire operation is the
        /// CoordinateSystem of the input Coverage.
        /// </summary>
        public virtual ICoordinateSystem InputCoordinateSystem
        {
            get
            {
                return inputCoordinateSystem;
            }
            // Like X, Y and Value, a change marks the operation for re-execution.
            set
            {
                inputCoordinateSystem = value;
                SetDirty();
            }
        }
        
        #endregion
        protected override void OnExecute()
        {
            // Only feature index 0 is used; if it is not a coverage, nothing is written and Output
            // keeps its previous provider.
            var mainCoverage = MainInput.Provider.GetFeature(0) as ICoverage;
            if (mainCoverage != null)
            {
                //get copy of the original coverage
                var cov = (ICoverage)mainCoverage.Clone();

                // Working on the clone leaves the input coverage unchanged; these defaults hold
                // unless a transformation replaces them.
                double xval = X;
                double yval = Y;
                // With interface types, != compares references, so two distinct but equivalent
                // coordinate system objects still go through a transformation.
                if (InputCoordinateSystem != null && CoordinateSystem != null && InputCoordinateSystem != CoordinateSystem)
                {
                    var transformation = Map.CoordinateSystemFactory.CreateTransformation(InputCoordinateSystem, CoordinateSystem);
                    // If no transformation can be created, the untransformed X and Y are used as
                    // they are.
                    if (transformation != null)
                    {
                        try
                        {
                            double[] newcoords = transformation.MathTransform.Transform(new[] { X, Y });
                            xval = newcoords[0];
                            yval = newcoords[1];
                        }
                        catch (Exception e)
                        {
                            Log.ErrorFormat("Could not apply coordinate transformation from {0} to {1} to point ({2},{3}): {4}",
                                   InputCoordinateSystem.Name, CoordinateSystem.Name, X, Y, e.Message);
                            // On failure the output is the unmodified clone, so the value is not
                            // written anywhere.
                            Output.Provider = new CoverageFeatureProvider { Coverage = cov, CoordinateSystem = CoordinateSystem };
                            return;
                        }
                    }
                }
                // For example, X=3 and Y=4 with no input coordinate system set Value at the grid
                // point closest to (3,4).
                FeatureProviderMask.SetNearestPointValue(cov, new Coordinate(xval, yval), Value, CoordinateSystem);

                Output.Provider = new CoverageFeatureProvider { Coverage = cov, CoordinateSystem = CoordinateSystem };
            }
        }
    }
}
