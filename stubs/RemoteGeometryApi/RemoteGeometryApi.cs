// Stand-in for the remote geometry engine that the interpolation opens, which can't be had here; it is
// compiled into SharpMap (it implements SharpMap.Api.IGeometryApi) and computes with NetTopologySuite:
// Triangulate interpolates linearly inside the Delaunay triangles of the samples (-999 outside them);
// Averaging combines the samples inside each target cell (the convex hull of its corners), grown by the
// relative search cell size.
// FindCells reads a net file, which no job here gives.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace SharpMap.Api
{
    public class RemoteGeometryApi : IGeometryApi, IDisposable
    {
        private const double OutsideValue = -999.0;

        public double[] Triangulate(double[] sourceX, double[] sourceY, double[] sourceZ, double[] targetX, double[] targetY)
        {
            var values = new Dictionary<Coordinate, double>();
            for (var i = 0; i < sourceX.Length; i++)
            {
                values[new Coordinate(sourceX[i], sourceY[i])] = sourceZ[i];
            }
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(values.Keys.ToList());
            var triangles = builder.GetTriangles(GeometryFactory.Default).Geometries.Select(t => t.Coordinates.Take(3).ToArray()).ToList();

            var result = new double[targetX.Length];
            for (var i = 0; i < targetX.Length; i++)
            {
                result[i] = OutsideValue;
                foreach (var t in triangles)
                {
                    var weights = Barycentric(t, targetX[i], targetY[i]);
                    if (weights != null)
                    {
                        result[i] = weights[0] * values[t[0]] + weights[1] * values[t[1]] + weights[2] * values[t[2]];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Methods: 1 mean, 2 the sample closest to the target, 3 maximum, 4 minimum, 5 inverse
        /// distance weighted mean, 6 the value nearest to zero, 7 mean. NaN where fewer than nsmin
        /// samples lie in the cell.
        /// </summary>
        public double[] Averaging(double[] sourceX, double[] sourceY, double[] sourceZ, double[] targetX, double[] targetY,
                                  double[,] cellcornersX, double[,] cellcornersY, int[] numCellCorners, int method = 1,
                                  int nsmin = 1, double rcel = 1d)
        {
            var result = new double[targetX.Length];
            for (var i = 0; i < targetX.Length; i++)
            {
                // The corners come in any order: the cell is the polygon around them, and one that
                // encloses no area (fewer than three corners) holds no samples.
                var corners = Enumerable.Range(0, numCellCorners[i])
                    .Select(c => new Coordinate(targetX[i] + rcel * (cellcornersX[i, c] - targetX[i]), targetY[i] + rcel * (cellcornersY[i, c] - targetY[i])))
                    .ToArray();
                var cell = GeometryFactory.Default.CreateMultiPointFromCoords(corners).ConvexHull();
                var inside = Enumerable.Range(0, sourceX.Length)
                    .Where(s => cell.Area > 0 && cell.Covers(GeometryFactory.Default.CreatePoint(new Coordinate(sourceX[s], sourceY[s])))).ToList();
                if (inside.Count < Math.Max(1, nsmin))
                {
                    result[i] = double.NaN;
                    continue;
                }
                Func<int, double> distance = s => Math.Sqrt(Math.Pow(sourceX[s] - targetX[i], 2) + Math.Pow(sourceY[s] - targetY[i], 2));
                var z = inside.Select(s => sourceZ[s]).ToList();
                switch (method)
                {
                    case 2:
                        result[i] = sourceZ[inside.OrderBy(distance).First()];
                        break;
                    case 3:
                        result[i] = z.Max();
                        break;
                    case 4:
                        result[i] = z.Min();
                        break;
                    case 5:
                        var weights = inside.Select(s => 1 / Math.Max(distance(s), 1e-12)).ToList();
                        result[i] = z.Zip(weights, (v, w) => v * w).Sum() / weights.Sum();
                        break;
                    case 6:
                        result[i] = z.OrderBy(Math.Abs).First();
                        break;
                    default:
                        result[i] = z.Average();
                        break;
                }
            }
            return result;
        }

        public int[] FindCells(string netFilePath, out int numCells)
        {
            throw new NotSupportedException("Reading net files is not part of this stand-in.");
        }

        public void Dispose()
        {
        }

        /// <summary>The weights of the triangle's corners for the point, or null when it lies outside.</summary>
        private static double[] Barycentric(Coordinate[] t, double x, double y)
        {
            var det = (t[1].Y - t[2].Y) * (t[0].X - t[2].X) + (t[2].X - t[1].X) * (t[0].Y - t[2].Y);
            if (det == 0)
            {
                return null;
            }
            var a = ((t[1].Y - t[2].Y) * (x - t[2].X) + (t[2].X - t[1].X) * (y - t[2].Y)) / det;
            var b = ((t[2].Y - t[0].Y) * (x - t[2].X) + (t[0].X - t[2].X) * (y - t[2].Y)) / det;
            var c = 1 - a - b;
            const double tolerance = -1e-9;
            return a >= tolerance && b >= tolerance && c >= tolerance ? new[] { a, b, c } : null;
        }
    }
}
