/*
 * Draws lines, circles, polygons with colors per vertex and text onto a Graphics handed in by
 * BeginDraw and dropped by EndDraw, with coordinates already in pixels. It tracks whether the
 * Graphics is in GDI+ mode or has its device context taken out for gdi32 calls. Every drawing
 * method switches back to GDI+ first, and EndDraw releases a context still held. One solid brush
 * is kept across fills until the fill color changes, and Dispose frees it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Draws lines, fills and text with GDI+.
    /// </summary>
    public class GdiPrimitivesRenderer : IPrimitivesRenderer, IDisposable
    {
        /// <summary>
        /// Distance in pixels by which each vertex of a gradient-filled polygon is pushed outward.
        /// </summary>
        private const float growSize = 1f;

        /// <summary>
        /// True while the Graphics may be drawn on directly; false while hdc holds its device
        /// context.
        /// </summary>
        private bool gdiPlusMode;
        private IntPtr hdc;
        private Graphics graphics;
        private IntPtr lastPenPtr;
        private SolidBrush lastBrush;
        private Color drawColor;

        [DllImport("gdi32.dll", EntryPoint = "LineTo")]
        private static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);

        [DllImport("gdi32.dll", EntryPoint = "MoveToEx")]
        private static extern bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);

        [DllImport("gdi32.dll", EntryPoint = "SelectObject", ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll", EntryPoint = "CreatePen")]
        private static extern IntPtr CreatePen(int fnPenStyle, int nWidth, uint crColor);

        public void BeginDraw(Graphics g, Size size, RectangleF worldBounds)
        {
            // No coordinate transform is done here, so the world width must equal the pixel width,
            // meaning the caller has already mapped its coordinates to the screen.
            if (Math.Abs(worldBounds.Width - size.Width) > 0.01)
            {
                throw new InvalidOperationException("Use WorldToScreen wrapper before using this renderer");
            }

            // Favors speed: no anti-aliasing, pixel offset or smoothed text.
            g.InterpolationMode = InterpolationMode.Low;
            g.SmoothingMode = SmoothingMode.None;
            g.PixelOffsetMode = PixelOffsetMode.None;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;

            graphics = g;
            gdiPlusMode = true;
        }

        public void SetDrawColor(Color c)
        {
            // Lines are drawn with GDI+ (gdi32's pens are not there under Mono).
            drawColor = c;
        }

        public void SetFillColor(Color c)
        {
            SwitchToGdiPlus();

            // Color.Equals also compares whether a color is named, so a named color and the same
            // ARGB value built with FromArgb count as different, and a new brush is made.
            if (lastBrush != null && lastBrush.Color.Equals(c))
            {
                return;
            }

            if (lastBrush != null)
            {
                lastBrush.Dispose();
                lastBrush = null;
            }
            lastBrush = new SolidBrush(c);
        }

        public void DrawLine(float x1, float y1, float x2, float y2, float width = 1f)
        {
            SwitchToGdiPlus();
            // A new pen is made for each line and disposed at once; if SetDrawColor was never
            // called, the color is the default, fully transparent one.
            using (var pen = new Pen(drawColor, width))
            {
                graphics.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        public void FillCircle(PointF circle, float diameter)
        {
            SwitchToGdiPlus();
            var radius = diameter / 2f;
            // Uses the brush from SetFillColor, which must have been called before any fill or
            // text.
            graphics.FillEllipse(lastBrush, circle.X - radius, circle.Y - radius, diameter, diameter);
        }

        public void FillPolygon(PointF[] points)
        {
            SwitchToGdiPlus();
            graphics.FillPolygon(lastBrush, points);
        }

        public void FillPolygon(PointF[] points, Color[] colors)
        {
            SwitchToGdiPlus();

            var oldSmoothingMode = graphics.SmoothingMode;
            // Turned off for this fill only and restored at the end.
            graphics.SmoothingMode = SmoothingMode.None;

            var minX = float.MaxValue;
            var maxX = float.MinValue;
            var minY = float.MaxValue;
            var maxY = float.MinValue;
            for (int i = 0; i < points.Length; i++)
            {
                var point = points[i];
                minX = Math.Min(minX, point.X);
                minY = Math.Min(minY, point.Y);
                maxX = Math.Max(maxX, point.X);
                maxY = Math.Max(maxY, point.Y);
            }

            var boundingBox = RectangleF.FromLTRB(minX, minY, maxX, maxY);
            boundingBox.Inflate(growSize, growSize);

            // The grown polygon is what gets filled, so polygons that share an edge overlap a
            // little instead of leaving a seam.
            points = GrowPolygon(points, boundingBox);

            // The center color and point are the first color and the first vertex, and
            // SurroundColors assigns the colors to the vertices in order, so colors must be
            // non-empty and line up with points.
            using (var brush = new PathGradientBrush(points)
                {
                    CenterColor = colors[0],
                    CenterPoint = points[0],
                    SurroundColors = colors
                })
            {
                // The polygon itself is filled, so the result has its shape wherever the brush
                // paints beyond its path.
                graphics.FillPolygon(brush, points);
            }

            graphics.SmoothingMode = oldSmoothingMode;
        }

        private static PointF[] GrowPolygon(PointF[] points, RectangleF boundingBox)
        {
            var centerX = boundingBox.Left + (boundingBox.Right - boundingBox.Left) / 2f;
            // The same midpoint as centerX, computed from the bottom; the inflation before the
            // call does not move it.
            var centerY = boundingBox.Bottom + (boundingBox.Top - boundingBox.Bottom) / 2f;

            var grown = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                var x = points[i].X;
                var y = points[i].Y;
                // Each coordinate moves one unit away from the center: in a box from 0 to 10
                // (center 5), the point (2, 8) becomes (1, 9), and a point exactly on the center
                // moves toward smaller values.
                grown[i].X = x > centerX ? x + growSize : x - growSize;
                grown[i].Y = y > centerY ? y + growSize : y - growSize;
            }
            return grown;
        }

        private void DisposeLastPen()
        {
            if (lastPenPtr != IntPtr.Zero)
            {
                DeleteObject(lastPenPtr);
                lastPenPtr = IntPtr.Zero;
            }
        }

        private void SwitchToGdi()
        {
            if (!gdiPlusMode)
            {
                return;
            }

            gdiPlusMode = false;
            // GetHdc locks the Graphics, and no GDI+ drawing call may be made on it until
            // ReleaseHdc.
            hdc = graphics.GetHdc();
        }

        private void SwitchToGdiPlus()
        {
            if (gdiPlusMode)
            {
                return;
            }

            gdiPlusMode = true;
            if (hdc != IntPtr.Zero)
            {
                graphics.ReleaseHdc(hdc);
            }
            hdc = IntPtr.Zero;
        }

        public void Dispose()
        {
            DisposeLastPen();

            if (lastBrush != null)
            {
                lastBrush.Dispose();
                lastBrush = null;
            }
        }

        public void EndDraw()
        {
            if (!gdiPlusMode)
            {
                graphics.ReleaseHdc(hdc);
                hdc = IntPtr.Zero;
            }
            // The Graphics belongs to the caller and is not disposed here.
            graphics = null;
        }

        public void DrawText(PointF location, string text)
        {
            SwitchToGdiPlus();
            // Text is drawn with the current fill brush and the system default font.
            graphics.DrawString(text, SystemFonts.DefaultFont, lastBrush, location);
        }
    }
}
