namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Method used for cell value averaging in spatial operations.
    /// </summary>
    public enum GridCellAveragingMethod
    {
        /// <summary>
        ///  A simple average of all points in the cell.
        /// </summary>
        SimpleAveraging = 1,

        /// <summary>
        /// Uses the closest point.
        /// </summary>
        ClosestPoint = 2,

        /// <summary>
        /// Uses the point with the maximum value. Estimator.
        /// </summary>
        MaximumValue = 3,

        /// <summary>
        /// Uses the point with the minimum value. Estimator.
        /// </summary>
        MinimumValue = 4,

        /// <summary>
        /// Uses the distance weighted average. Estimator.
        /// </summary>
        InverseWeightedDistance = 5,
        
        /// <summary>
        /// Computes min(abs).
        /// </summary>
        MinAbs = 6,

        /// <summary>
        /// KdTree
        /// </summary>
        KdTree = 7
    }
}
