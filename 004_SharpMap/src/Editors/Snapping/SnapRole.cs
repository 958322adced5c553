using System;

namespace SharpMap.Editors.Snapping
{
    /// <summary>
    /// These values will determine type of feature that editor will snap user's input to snap to.
    /// </summary>
    [Flags]
    public enum SnapRole
    {
        /// <summary>
        /// Users input comes from a free draw.
        /// </summary>
        Free = 0,

        /// <summary>
        /// User input comes from a free draw on feature (trackers are not included)
        /// </summary>
        FreeAtObject = 1,

        /// <summary>
        /// User input comes from the start of a line.
        /// </summary>
        Start = 2,

        /// <summary>
        /// User input comes from the end of a line.
        /// </summary>
        End = 3,

        /// <summary>
        /// Start and end trackers.
        /// </summary>
        StartEnd = 4,

        /// <summary>
        /// All track types.
        /// </summary>
        AllTrackers = 5,

        /// <summary>
        /// All track types, except for the start and the end.
        /// </summary>
        TrackersNoStartNoEnd = 6,

        /// <summary>
        /// No snapping.
        /// </summary>
        None = 0x7 // 111
    }
}
