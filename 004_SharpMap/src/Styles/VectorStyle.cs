using System;
using System.Drawing;

namespace SharpMap.Styles
{
    /// <summary>
    /// How vector features are drawn: lines with Line, areas filled with Fill and outlined with
    /// Outline when EnableOutline is set, points as Symbol or, without one, as a filled circle.
    /// </summary>
    [Serializable]
    public class VectorStyle : Style
    {
        public VectorStyle()
        {
            Fill = new SolidBrush(Color.FromArgb(192, Color.LightSteelBlue));
            Line = new Pen(Color.Black, 1);
            Outline = new Pen(Color.DimGray, 1);
            PointSize = 8;
        }

        public Brush Fill { get; set; }

        public Pen Line { get; set; }

        public Pen Outline { get; set; }

        public bool EnableOutline { get; set; }

        public float PointSize { get; set; }

        /// <summary>The kind of geometry the style is for, e.g. typeof(IPoint).</summary>
        public Type GeometryType { get; set; }

        public Bitmap Symbol { get; set; }

        /// <summary>A small picture of the style for a legend: the fill, outlined.</summary>
        public Bitmap LegendSymbol
        {
            get
            {
                var bitmap = new Bitmap(16, 16);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.FillRectangle(Fill, 0, 0, 15, 15);
                    graphics.DrawRectangle(Outline, 0, 0, 15, 15);
                }
                return bitmap;
            }
        }

        public override object Clone()
        {
            var clone = (VectorStyle)MemberwiseClone();
            clone.Fill = (Brush)Fill.Clone();
            clone.Line = (Pen)Line.Clone();
            clone.Outline = (Pen)Outline.Clone();
            return clone;
        }
    }
}
