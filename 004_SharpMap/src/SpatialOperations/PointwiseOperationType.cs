using System.ComponentModel;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// How an input value is combined with the value already stored at a point; the stored value is
    /// always the left operand, so Subtract gives stored minus input and Divide gives stored
    /// divided by input.
    /// </summary>
    public enum PointwiseOperationType
    {
        /// <summary>
        /// 1. Set to value
        /// </summary>
        [Description("Overwrite")]
        Overwrite = 0,
        /// <summary>
        /// 2. Overwrite where missing: set to value where stored value is missing
        /// </summary>
        [Description("Overwrite where missing")]
        OverwriteWhereMissing = 1,
        /// <summary>
        /// 3. Add: add input value to stored value
        /// </summary>
        [Description("Add")]
        Add = 2,
        /// <summary>
        /// 4. Subtract: subtract input value from stored value
        /// </summary>
        [Description("Subtract")]
        Subtract = 3,
        /// <summary>
        /// 5. Multiply: multiply input value and stored value
        /// </summary>
        [Description("Multiply")]
        Multiply = 4,
        /// <summary>
        /// 6. Divide: divide stored value by input value
        /// </summary>
        [Description("Divide")]
        Divide = 5,
        /// <summary>
        /// 7. Maximum: set stored value to max of current and input value
        /// </summary>
        [Description("Maximum")]
        Maximum = 6,
        /// <summary>
        /// 8. Minimum: set stored value to min of current and input value
        /// </summary>
        [Description("Minimum")]
        Minimum = 7,
    }
}
