namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Spatial interpolation method used for a spatial operation.
    /// </summary>
    public enum SpatialInterpolationMethod
    {
        /// <summary>
        /// Interpolation using a cell averaging operation.
        /// </summary>
        Averaging,

        /// <summary>
        /// The spatial interpolation using triangulation.
        /// </summary>
        Triangulation
    }
}
