namespace SharpMap.Rendering
{
    /// <summary>
    /// Determines how a 2D layer should be drawn on the back canvas.
    /// </summary>
    public enum RenderModeVertex
    {
        /// <summary>
        /// Plots the vertices of the grid as points in the geographical view.
        /// </summary>
        Point = 0,

        /// <summary>
        /// Plots the vertices of the grid as lines in the geographical view.
        /// </summary>
        Line = 1,

        /// <summary>
        /// Plots the vertices of the grid as smooth filled polygons in the geographical view.
        /// </summary>
        FillSmooth = 2,

        /// <summary>
        /// Plots the vertices of the grid as labels with a color per label.
        /// </summary>
        ColoredNumbers = 3,

        /// <summary>
        /// Plots the vertices of the grid as labels using the same color for all labels.
        /// </summary>
        MonoNumbers = 4
    }
}
