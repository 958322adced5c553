namespace SharpMap.Styles
{
    /// <summary>
    /// Defines the shape of the symbol.
    /// </summary>
    public enum ShapeType
    {
        ///<summary>
        ///Rectangular shape.
        ///</summary>
        Rectangle,

        ///<summary>
        ///Diamond shape.
        ///</summary>
        Diamond,

        ///<summary>
        ///Circular shape.
        ///</summary>
        Ellipse,

        ///<summary>
        ///Triangle shape.
        ///</summary>
        Triangle
    }
}
