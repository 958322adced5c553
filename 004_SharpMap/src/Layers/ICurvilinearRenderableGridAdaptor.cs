namespace SharpMap.Layers
{
    /// <summary>
    /// The members of a curvilinear grid that are needed to render it.
    /// </summary>
    internal interface ICurvilinearRenderableGridAdaptor
    {
        /// <summary>
        /// Vertex indices i and j span the cell grid in X and Y.
        /// </summary>
        int NumberOfCellsX { get; }
        int NumberOfCellsY { get; }
        double GetVertexX(int i, int j);
        double GetVertexY(int i, int j);
    }
}
