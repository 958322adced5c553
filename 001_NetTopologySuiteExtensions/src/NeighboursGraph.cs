using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Triangulate;

namespace NetTopologySuite.Extensions
{
    /// <summary>The neighbours of points: those joined to a point by an edge of their Delaunay triangulation.</summary>
    public class NeighboursGraph
    {
        private readonly Dictionary<Coordinate, int> indices = new Dictionary<Coordinate, int>();
        private readonly List<HashSet<int>> neighbours;
        private readonly Coordinate[] points;

        public NeighboursGraph(Coordinate[] points)
        {
            this.points = points;
            neighbours = points.Select(p => new HashSet<int>()).ToList();
            for (var i = 0; i < points.Length; i++)
            {
                indices[points[i]] = i;
            }
            if (indices.Count < 2)
            {
                return;
            }
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(indices.Keys.ToList());
            foreach (var edge in builder.GetEdges(NetTopologySuite.Geometries.GeometryFactory.Default).Geometries)
            {
                int from = indices[edge.Coordinates[0]], to = indices[edge.Coordinates[1]];
                neighbours[from].Add(to);
                neighbours[to].Add(from);
            }
        }

        /// <summary>
        /// The inverse distance weighted mean of the values (in the order of the points) of the
        /// point's neighbours that have a value; noDataValue when none has.
        /// </summary>
        public double GetIdwInterpolatedValue(Coordinate point, IList<double> values, double exponent, double noDataValue)
        {
            int index;
            if (!indices.TryGetValue(point, out index))
            {
                return noDataValue;
            }
            var valid = neighbours[index].Where(n => !double.IsNaN(values[n]) && values[n] != noDataValue).ToList();
            if (valid.Count == 0)
            {
                return noDataValue;
            }
            var weights = valid.Select(n => 1 / Math.Pow(Math.Max(points[n].Distance(point), 1e-12), exponent)).ToList();
            return valid.Select(n => values[n]).Zip(weights, (v, w) => v * w).Sum() / weights.Sum();
        }
    }
}
