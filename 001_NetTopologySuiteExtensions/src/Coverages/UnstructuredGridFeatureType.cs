namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>
    /// Defines the feature types that can be used in an unstructured grid
    /// </summary>
    public enum UnstructuredGridFeatureType
    {
        /// <summary>
        /// Unstructured grid cells
        /// </summary>
        Cell,
        /// <summary>
        /// Unsctructured grid face nodes
        /// </summary>
        Vertex,
        /// <summary>
        /// Unstructured grid edges
        /// </summary>
        Edge
    }
}
