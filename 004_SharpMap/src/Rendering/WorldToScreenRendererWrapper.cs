/*
 * Adapts world-coordinate drawing calls for an inner renderer that works in pixels. BeginDraw
 * records the world origin and the world units per pixel, then starts the inner renderer with
 * bounds equal to the pixel size. Point-based drawing calls are converted through WorldToScreenX/Y
 * before forwarding, while color, end and dispose calls pass straight through. BeginDraw must come
 * first, because every conversion reads the fields it sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpMap.Rendering
{
    public class WorldToScreenRendererWrapper : IPrimitivesRenderer
    {
        private readonly IPrimitivesRenderer actualRenderer;

        private float worldLeft;
        private float worldTop;
        private float pixelWidth;
        private float pixelHeight;

        #region IPrimitivesRenderer Members

        public void BeginDraw(Graphics g, Size destinationSize, RectangleF worldBounds)
        {
            worldLeft = worldBounds.Left;
            // RectangleF.Bottom is Y+Height, the largest world y, so that edge maps to pixel row 0
            // as screen y grows downward.
            worldTop = worldBounds.Bottom;
            // World units per pixel, e.g. 1000 units drawn into 500 pixels gives 2.
            pixelWidth = worldBounds.Width/destinationSize.Width;
            pixelHeight = worldBounds.Height/destinationSize.Height;

            //still a graphics renderer..
            actualRenderer.BeginDraw(g, destinationSize, new RectangleF(0, 0, destinationSize.Width, destinationSize.Height));
        }

        public void SetDrawColor(Color c)
        {
            actualRenderer.SetDrawColor(c);
        }

        public void SetFillColor(Color c)
        {
            actualRenderer.SetFillColor(c);
        }

        /// <summary>
        /// Only endpoints are converted; width is passed on unscaled, as is the diameter in
        /// FillCircle.
        /// </summary>
        public void DrawLine(float wx1, float wy1, float wx2, float wy2, float width = 1)
        {
            actualRenderer.DrawLine(WorldToScreenX(wx1), WorldToScreenY(wy1), WorldToScreenX(wx2), 
                WorldToScreenY(wy2), width);
        }

        public void FillCircle(PointF circle, float diameter)
        {
            actualRenderer.FillCircle(new PointF(WorldToScreenX(circle.X), WorldToScreenY(circle.Y)), diameter);
        }

        public void FillPolygon(PointF[] points)
        {
            actualRenderer.FillPolygon(WorldToScreen(points));
        }

        public void FillPolygon(PointF[] points, Color[] colors) 
        {
            actualRenderer.FillPolygon(WorldToScreen(points), colors);
        }

        public void EndDraw()
        {
            actualRenderer.EndDraw();
        }

        public void DrawText(PointF location, string text)
        {
            actualRenderer.DrawText(new PointF(WorldToScreenX(location.X), WorldToScreenY(location.Y)), text);
        }

        #endregion

        public WorldToScreenRendererWrapper(IPrimitivesRenderer actualRenderer)
        {
            this.actualRenderer = actualRenderer;
        }

        public void Dispose()
        {
            actualRenderer.Dispose();
        }

        private PointF[] WorldToScreen(PointF[] points) 
        {
            // Results go into a new array, so the caller's points keep their world values.
            var result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                result[i].X = WorldToScreenX(points[i].X);
                result[i].Y = WorldToScreenY(points[i].Y);
            }
            return result;
        }

        private float WorldToScreenX(float x)
        {
            // E.g. worldLeft 10, pixelWidth 2, x 50 gives (50-10)/2 = 20.
            return (float) ((x - worldLeft)/pixelWidth);
        }

        private float WorldToScreenY(float y)
        {
            // Subtracting from worldTop flips the axis: worldTop 100, pixelHeight 2, y 40 gives 30
            // pixels down.
            return (float)((worldTop - y)/pixelHeight);
        }
    }
}
