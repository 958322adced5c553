#region Using


#endregion //Using

namespace SharpMap.Utilities.SpatialIndexing
{
    /// <summary>
    /// Heuristic class is used to allow the manipulation of the tessellation process in a spatial index. 
    /// Experiment with the various values to arrive at desired performance.
    /// </summary>
    /// <remarks>Heuristics can also be used to allow the application to add simplifications
    /// or enhancements to accomodate specific data generating processes.</remarks>
    public struct Heuristic
    {
        /// <summary> Unused - Indended to be used to limit the tessellation depth </summary>
        public int maxdepth;
        /// <summary> Preferred minimum triangles in a cell in the spatial index </summary>
        public int mintricnt;
        /// <summary> The average number of triangles in a leaf cell after tessellation </summary>
        public int tartricnt;
        /// <summary> The minimum acceptable error in the spatial index </summary>
        public int minerror;
    }
}
