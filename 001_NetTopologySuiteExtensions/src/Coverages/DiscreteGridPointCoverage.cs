/*
 * Holds values at the points of a Size1 by Size2 grid whose point coordinates are kept in X and Y,
 * two variables shaped like the values. The constructor adds the integer arguments i and j and
 * passes the sizes and flat coordinate arrays to Resize. Resize rebuilds the index ranges and
 * refills X and Y, but resets the values to NaN only when a size changes. The extent is the
 * bounding box of all X and Y values.
 */
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>
    /// Values at the points of a curvilinear grid of Size1 by Size2 points; X and Y hold the points'
    /// coordinates, like the values indexed [i, j] (j runs fastest).
    /// </summary>
    public class DiscreteGridPointCoverage : Coverage, IDiscreteGridPointCoverage
    {
        public DiscreteGridPointCoverage(int size1, int size2, double[] x, double[] y)
        {
            Arguments.Add(new Variable<int>("i"));
            Arguments.Add(new Variable<int>("j"));
            X = new Variable<double>("x");
            Y = new Variable<double>("y");
            Resize(size1, size2, x, y);
        }

        public int Size1
        {
            get { return Arguments[0].Values.Count; }
        }

        public int Size2
        {
            get { return Arguments[1].Values.Count; }
        }

        public IVariable<double> X { get; private set; }

        public IVariable<double> Y { get; private set; }

        public void Resize(int size1, int size2, double[] x, double[] y)
        {
            // The sizes must be compared before the arguments are replaced, because Size1 and
            // Size2 count those arguments; with equal sizes the values survive a move of the
            // points.
            var keep = size1 == Size1 && size2 == Size2;
            ((IVariable<int>)Arguments[0]).Values = new MultiDimensionalArray<int>(Enumerable.Range(0, size1));
            ((IVariable<int>)Arguments[1]).Values = new MultiDimensionalArray<int>(Enumerable.Range(0, size2));
            X.Values = Points(x, size1, size2);
            Y.Values = Points(y, size1, size2);
            if (!keep)
            {
                Shape(size1, size2);
            }
        }

        protected override Envelope Extent
        {
            get { return new Envelope(X.Values.Min(), X.Values.Max(), Y.Values.Min(), Y.Values.Max()); }
        }

        public override object Clone()
        {
            // X and Y are passed as new arrays, so the clone gets coordinates of its own; CopyTo
            // then copies the values.
            return CopyTo(new DiscreteGridPointCoverage(Size1, Size2, X.Values.ToArray(), Y.Values.ToArray()));
        }

        private static IMultiDimensionalArray<double> Points(double[] values, int size1, int size2)
        {
            var points = new MultiDimensionalArray<double>(0.0, size1, size2);
            // Grid points past the end of the given array keep 0.0, so a short x or y leaves the
            // rest of the grid at zero.
            for (var i = 0; i < values.Length; i++)
            {
                points[i] = values[i];
            }
            return points;
        }
    }
}
