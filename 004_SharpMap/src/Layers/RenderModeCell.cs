namespace SharpMap.Layers
{
    /// <summary>
    /// The way grid cells are rendered
    /// </summary>
    public enum RenderModeCell
    {
        /// <summary>
        /// Values are explicit, so they stay stable if stored.
        /// </summary>
        Point = 0,
        Flat = 1,
        Smooth = 2,
        ColoredNumbers = 3,
        MonoNumbers = 4
    }
}
