using System.Drawing;
using System.Linq;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Helper class for clipping lines against rectangles. Used in
    /// LineStringRenderer.RenderLineString(). Taken from Wikipedia.
    /// </summary>
    public static class LineRectangleClipHelper
    {
        /// <summary>
        /// Outcodes are bit flags, so one point can be, e.g., LEFT|TOP = 9.
        /// </summary>
        private const int INSIDE = 0; // 0000
        private const int LEFT = 1;   // 0001
        private const int RIGHT = 2;  // 0010
        private const int BOTTOM = 4; // 0100
        private const int TOP = 8;    // 1000

        /// <summary>
        /// Calculates the a "outcode" for us to use.
        /// </summary>
        /// <param name="x">X part of the start point.</param>
        /// <param name="y">Y part of the start point.</param>
        /// <param name="clip">Rectangle to clip against.</param>
        /// <returns>Outcode for these start points.</returns>
        private static int ComputeOutCode(float x, float y, RectangleF clip)
        {
            int code = INSIDE;

            if (x < clip.Left)
                code |= LEFT;
            else if (x > clip.Right)
                code |= RIGHT;

            // Top is the smaller y in screen coordinates, so a y below Top is above the rectangle.
            if (y < clip.Top)
                code |= TOP;
            else if (y > clip.Bottom)
                code |= BOTTOM;

            return code;
        }

        /// <summary>
        /// Takes a line as two floats (x0,y0,x1,y1), does nothing if it is visible or outside
        /// of the rectangle. If it is partially visible, it gets clipped and the resulting
        /// (fully visible) values are the new x0,y0,x1,y1 floats. This works with references.
        /// </summary>
        /// <param name="x0">X part of start of line.</param>
        /// <param name="y0">Y part of start of line.</param>
        /// <param name="x1">X part of end of line.</param>
        /// <param name="y1">Y part of end of line.</param>
        /// <param name="clip">Rectangle to clip against.</param>
        /// <returns>True if (a part of) the line lies within the rectangle, false otherwise.</returns>
        public static bool CohenSutherlandLineClip(ref float x0, ref float y0, ref float x1, ref float y1, RectangleF clip)
        {
            // Outcodes for P0, P1, and whatever point lies outside the clip rectangle.
            int outcode0 = ComputeOutCode(x0, y0, clip);
            // Endpoints are moved onto the rectangle edge one at a time until both are inside or
            // the line is proven outside.
            int outcode1 = ComputeOutCode(x1, y1, clip);

            // If we've determined that the whole line is visible, set the ref values and return.
            bool accept = false;

            while (true)
            {
                // Both codes zero means both endpoints lie in the rectangle and the line is kept
                // as it is now.
                if ((outcode0 | outcode1) == 0) // Bitwise OR is 0: both points inside the rectangle.
                {
                    accept = true;
                    break;
                }
                else if ((outcode0 & outcode1) > 0) // Bitwise AND is not 0 (implies both endpoints are in the same region)
                {
                    break;
                }
                else
                {
                    // failed (so there's a point outside of the rectangle)

                    // At least one endpoint is outside the clip rectangle; Pick it.
                    int outcodeOut = outcode0 > 0 ? outcode0 : outcode1;

                    // Intersect between the line and clip rectangle borders.
                    // Gives you the x and y coordinates of where it collides, as well as how far away from the lines original finish.
                    float x = 0, y = 0;

                    // The division by (y1 - y0) cannot be zero here: the point is beyond Top while
                    // the other end is not, so the y values differ.
                    if ((outcodeOut & TOP) > 0)
                    {
                        // point is above the clip rectangle
                        x = x0 + (x1 - x0) * (clip.Top - y0) / (y1 - y0);
                        y = clip.Top;

                    }
                    else if ((outcodeOut & BOTTOM) > 0)
                    {
                        // point is below the clip rectangle
                        x = x0 + (x1 - x0) * (clip.Bottom - y0) / (y1 - y0);
                        y = clip.Bottom;
                    }

                    else if ((outcodeOut & RIGHT) > 0)
                    {
                        // point is to the right of clip rectangle
                        y = y0 + (y1 - y0) * (clip.Right - x0) / (x1 - x0);
                        x = clip.Right;
                    }

                    else if ((outcodeOut & LEFT) > 0)
                    {
                        // point is to the left of clip rectangle
                        y = y0 + (y1 - y0) * (clip.Left - x0) / (x1 - x0);
                        x = clip.Left;
                    }

                    // Happens last in ALL cases of while (true)

                    // Now we move outside point to intersection point to clip it, redo the faster ifs and continue.
                    if (outcodeOut == outcode0)
                    {
                        // if outside point is on P0 (the first point)

                        // Reset P0 so that its x and y are equal to where the line collides (SET IS REFERENCE PASSBY ONLY).
                        // Line 'sees' the first smaller x and y as P0, leaving part of the line obscured.
                        x0 = x;
                        y0 = y;

                        // The code is recomputed because the moved point may still lie beyond
                        // another side, e.g. a corner case.
                        outcode0 = ComputeOutCode(x0, y0, clip);
                    }
                    else
                    {
                        // if outside point is on P1 (the second point)

                        // Reset P1 so that it is equal to the intersection of the vertical and horizontal lines
                        // on the rectangle's sides. Line 'sees' the goal P1 as the point of intersection.
                        x1 = x;
                        y1 = y;

                        outcode1 = ComputeOutCode(x1, y1, clip);
                    }
                }
            }

            // On false the ref values may already have been partly moved and should not be drawn.
            return accept;
        }
    }
}
