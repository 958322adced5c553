/*
 * Supplies one constant operand to the pointwise operation run by ValueOperationBase. Value and
 * OperationType guard each other so they never combine into division by zero. Each setter turns
 * down the change that would pair Divide with 0, logging an error instead of throwing.
 */
using System;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Utils.Aop;
using GeoAPI.Extensions.Coverages;
using log4net;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.SpatialOperations.FeatureProviderMasks;
namespace SharpMap.SpatialOperations
{
    [Entity]
    public class SetValueOperation : ValueOperationBase
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(SetValueOperation));

        #region instantiate
        public SetValueOperation()
        {
        }
        #endregion

        #region fields
        /// <summary>
        /// Local var for ValueToSet 
        /// </summary>
        private double valueToSet;

        #endregion

        public virtual double Value
        {
            get
            {
                return valueToSet;
            }
            set
            {
                // A rejected assignment keeps the previous value and does not call SetDirty.
                if (OperationType.Equals(PointwiseOperationType.Divide) && (value == 0))
                {
                    logger.Error("Cannot set value to 0, because the operator is set to division. This will cause a divide by 0 error.");
                }
                else
                {
                    valueToSet = value;
                    SetDirty();
                }
            }
        }

        public override PointwiseOperationType OperationType
        {
            get
            {
                return base.OperationType;
            }
            set
            {
                // Value starts at 0, so Divide is accepted only after Value has been set to a
                // non-zero number; the order of the two assignments matters.
                if (value == PointwiseOperationType.Divide && Value == 0.0)
                {
                    logger.Error("Cannot set operator to division, because the value to set is 0. This will cause a divide by 0 error.");
                }
                else
                {
                    base.OperationType = value;
                    SetDirty();
                }
            }
        }

        protected override double GetValueForFeature(double x, double y)
        {
            // The same operand is returned for every location; x and y are ignored.
            return Value;
        }

        public override string ToString()
        {
            // For example, Name "Raise" with Value 2.5 gives "Raise : 2.5".
            return Name + " : " + Value;
        }
    }
}
