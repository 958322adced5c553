namespace SharpMap.Data.Providers
{
    /// <summary>
    /// The network coverage type used for export
    /// </summary>
    public enum NetworkCoverageFeatureType
    {
        /// <summary>
        /// The location/node type
        /// </summary>
        Locations,

        /// <summary>
        /// The segment/branch/edge type
        /// </summary>
        Segments
    }
}
