/*
 * Describes a drawable symbol with a settable size, fill color, border and shape kind, plus a
 * Paint method that takes a Graphics surface.
 */
using System.Drawing;

namespace SharpMap.Styles
{
    public interface IShape
    {
        int Width { get; set; }

        int Height { get; set; }

        Color ColorFillSolid { get; set; }

        float BorderWidth { get; set; }

        Color BorderColor { get; set; }

        /// <summary>
        /// Chooses among the ShapeType values Rectangle, Diamond, Ellipse and Triangle.
        /// </summary>
        ShapeType ShapeType { get; set; }

        void Paint(Graphics graphics);
    }
}
