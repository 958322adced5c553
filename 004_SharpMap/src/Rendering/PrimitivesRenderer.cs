namespace SharpMap.Rendering
{
    /// <summary>
    /// Method of rendering.
    /// </summary>
    public enum PrimitivesRenderer
    {
        /// <summary>
        /// Draws on the CPU.
        /// </summary>
        Software,

        /// <summary>
        /// Draws with graphics hardware acceleration.
        /// </summary>
        Hardware
    }
}
