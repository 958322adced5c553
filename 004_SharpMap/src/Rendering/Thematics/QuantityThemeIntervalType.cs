namespace SharpMap.Rendering.Thematics
{
    /// <summary>
    /// Type of intervals used by a quantity theme.
    /// </summary>
    public enum QuantityThemeIntervalType
    {
        /// <summary>
        /// Normal intervals
        /// </summary>
        EqualIntervals = 0,

        /// <summary>
        /// Intervals are on natural (a.k.a. observed) breaks.
        /// </summary>
        NaturalBreaks = 1,
    }
}
