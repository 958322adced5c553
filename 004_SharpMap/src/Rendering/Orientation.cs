namespace SharpMap.Rendering
{
    /// <summary>
    /// Defines the orientation of a polygon.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Right-hand rule winding of the polygon points.
        /// </summary>
        RightHanded,

        /// <summary>
        /// Left-hand rule winding, the reverse of RightHanded.
        /// </summary>
        LeftHanded,

        /// <summary>
        /// From first point in the collection to last;
        /// </summary>
        Forward,

        /// <summary>
        /// From last point in the collection to first;
        /// </summary>
        Backward
    }
}
