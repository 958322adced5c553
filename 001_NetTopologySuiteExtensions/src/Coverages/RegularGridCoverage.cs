/*
 * Builds a regular grid as a function of cell centres. The constructor lists sizeY y-centres and
 * sizeX x-centres, each the origin plus (i + 0.5) steps, as the arguments y then x, and shapes the
 * values sizeY by sizeX, all NaN. The sizes are read back from the centre counts. The extent and
 * the clone find the cell edges by stepping half a cell back from the first centre.
 */
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>
    /// Values on a regular grid of SizeX by SizeY cells of DeltaX by DeltaY, from (originX, originY):
    /// a function of the cell centres Y and X, stored row by row (rows along Y).
    /// </summary>
    public class RegularGridCoverage : Coverage, IRegularGridCoverage
    {
        public RegularGridCoverage(int sizeX, int sizeY, double deltaX, double deltaY, double originX = 0, double originY = 0)
        {
            DeltaX = deltaX;
            DeltaY = deltaY;
            // Example: originY 10, deltaY 2 and sizeY 3 give the centres 11, 13 and 15.
            Arguments.Add(new Variable<double>("y") { Values = new MultiDimensionalArray<double>(Enumerable.Range(0, sizeY).Select(i => originY + (i + 0.5) * deltaY)) });
            Arguments.Add(new Variable<double>("x") { Values = new MultiDimensionalArray<double>(Enumerable.Range(0, sizeX).Select(i => originX + (i + 0.5) * deltaX)) });
            Shape(sizeY, sizeX);
        }

        public int SizeX
        {
            get { return X.Values.Count; }
        }

        public int SizeY
        {
            get { return Y.Values.Count; }
        }

        public double DeltaX { get; private set; }

        public double DeltaY { get; private set; }

        public RegularGridPointPosition PointPosition
        {
            get { return RegularGridPointPosition.Cell; }
        }

        public IVariable<double> X
        {
            get { return (IVariable<double>)Arguments[1]; }
        }

        public IVariable<double> Y
        {
            get { return (IVariable<double>)Arguments[0]; }
        }

        protected override Envelope Extent
        {
            // This needs at least one centre on each axis. Example: centres 11 to 15 with DeltaY 2
            // give an extent from 10 to 16.
            get { return new Envelope(X.Values[0] - DeltaX / 2, X.Values[SizeX - 1] + DeltaX / 2, Y.Values[0] - DeltaY / 2, Y.Values[SizeY - 1] + DeltaY / 2); }
        }

        public override object Clone()
        {
            // The origin comes back from the first centre, for example 11 - 2 / 2 = 10.
            return CopyTo(new RegularGridCoverage(SizeX, SizeY, DeltaX, DeltaY, X.Values[0] - DeltaX / 2, Y.Values[0] - DeltaY / 2));
        }
    }
}
