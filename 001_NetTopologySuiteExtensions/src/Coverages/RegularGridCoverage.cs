using System;
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Functions.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>
    /// Values on a regular grid of SizeX by SizeY cells of DeltaX by DeltaY, from (OriginX, OriginY):
    /// a function of the cell centres Y and X, stored row by row (rows along Y).
    /// </summary>
    public class RegularGridCoverage : Function, IRegularGridCoverage
    {
        public RegularGridCoverage(int sizeX, int sizeY, double deltaX, double deltaY, double originX = 0, double originY = 0)
        {
            DeltaX = deltaX;
            DeltaY = deltaY;
            var x = new Variable<double>("x") { Values = new MultiDimensionalArray<double>(Enumerable.Range(0, sizeX).Select(i => originX + (i + 0.5) * deltaX)) };
            var y = new Variable<double>("y") { Values = new MultiDimensionalArray<double>(Enumerable.Range(0, sizeY).Select(i => originY + (i + 0.5) * deltaY)) };
            var values = new Variable<double>("value") { Values = new MultiDimensionalArray<double>(double.NaN, sizeY, sizeX) };
            Arguments.Add(y);
            Arguments.Add(x);
            Components.Add(values);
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

        public IVariable<double> X
        {
            get { return (IVariable<double>)Arguments[1]; }
        }

        public IVariable<double> Y
        {
            get { return (IVariable<double>)Arguments[0]; }
        }

        public ICoordinateSystem CoordinateSystem { get; set; }

        public bool IsTimeDependent
        {
            get { return false; }
        }

        public IVariable<DateTime> Time
        {
            get { return null; }
        }

        public ICoverage FilterTime(DateTime time)
        {
            return this;
        }

        /// <summary>A copy with its own values.</summary>
        public object Clone()
        {
            var clone = new RegularGridCoverage(SizeX, SizeY, DeltaX, DeltaY, X.Values[0] - DeltaX / 2, Y.Values[0] - DeltaY / 2)
            {
                Name = Name, CoordinateSystem = CoordinateSystem
            };
            clone.Components[0].NoDataValue = Components[0].NoDataValue;
            clone.SetValues(GetValues<double>());
            return clone;
        }
    }
}
