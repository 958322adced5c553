using System;
using System.Drawing;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Defines a class for rendering map primitives like polygons, line shapes, points and labels
    /// </summary>
    public interface IPrimitivesRenderer : IDisposable
    {
        /// <summary>
        /// Hints to a renderer that drawing of new primitives starts.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="destinationSize">Size of destination surface.</param>
        /// <param name="worldBounds">Bounds in world coordinates to draw.</param>
        void BeginDraw(Graphics g, Size destinationSize, RectangleF worldBounds);

        /// <summary>
        /// Sets the color used by later line drawing calls until it is set again; call it between
        /// BeginDraw and EndDraw.
        /// </summary>
        void SetDrawColor(Color c);

        /// <summary>
        /// Sets the color used by later fill calls such as FillCircle and the single-color
        /// FillPolygon.
        /// </summary>
        void SetFillColor(Color c);

        /// <summary>
        /// Hints to a renderer that drawing of a single line.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of from-point.</param>
        /// <param name="y1">Vertical coordinate of from-point.</param>
        /// <param name="x2">Horizontal coordinate of to-point.</param>
        /// <param name="y2">Vertical coordinate of to-point.</param>
        /// <param name="width">Width of the line.</param>
        void DrawLine(float x1, float y1, float x2, float y2, float width = 1f);

        /// <summary>
        /// Hints to a renderer that drawing of a single circle.
        /// </summary>
        /// <param name="circle">Circe with a location and diameter in world coordinates.</param>
        /// <param name="diameter">diameter in world coordinates.</param>
        void FillCircle(PointF circle, float diameter);

        /// <summary>
        /// Hint to a renderer that drawing of a closed shape.
        /// </summary>
        /// <param name="points">Points with world coordinates.</param>
        void FillPolygon(PointF[] points);

        /// <summary>
        /// Fills a closed shape with one color per point, so colors is expected to have the same
        /// length as points.
        /// </summary>
        void FillPolygon(PointF[] points, Color[] colors);

        /// <summary>
        /// Hints to a renderer that drawing of new primitives is finished.
        /// </summary>
        void EndDraw();

        /// <summary>
        /// Draw text centered at the given location.
        /// </summary>
        /// <param name="location">Location in world coordinates.</param>
        /// <param name="text">Text to show.</param>
        void DrawText(PointF location, string text);
    }
}
