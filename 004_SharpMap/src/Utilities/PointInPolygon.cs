namespace SharpMap.Utilities
{
    public static class PointInPolygon
    {
        /// <summary>
        /// Even-odd test of (x, y) against the first n points of the polygon's rings, joined into one
        /// sequence (holes work: the edges joining them are crossed twice).
        /// </summary>
        public static bool IsPointInPolygon(double x, double y, int n, double[] xs, double[] ys)
        {
            var inside = false;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                if ((ys[i] > y) != (ys[j] > y) && x < (xs[j] - xs[i]) * (y - ys[i]) / (ys[j] - ys[i]) + xs[i])
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
