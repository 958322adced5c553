/*
 * Straight-line distance between two points given by their x and y values.
 */
using System;

namespace NetTopologySuite.Extensions.Geometries
{
    public static class GeometryHelper
    {
        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }
    }
}
