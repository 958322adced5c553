// Stand-in for the maker's GeoAPI extensions (GeoAPI.Extensions.Coverages): coverages, functions of
// space (and time) whose values lie on a grid, a network or features.
using System;
using DelftTools.Functions;
using DelftTools.Functions.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;

namespace GeoAPI.Extensions.Coverages
{
    public interface ICoverage : IFunction, IFeature
    {
        ICoordinateSystem CoordinateSystem { get; set; }

        bool IsTimeDependent { get; }

        /// <summary>The time argument of a time-dependent coverage, else null.</summary>
        IVariable<DateTime> Time { get; }

        /// <summary>A view of the coverage at one time.</summary>
        ICoverage FilterTime(DateTime time);
    }

    /// <summary>Values on the cells of a regular grid of SizeX by SizeY cells; X and Y hold the cell centres.</summary>
    public interface IRegularGridCoverage : ICoverage
    {
        int SizeX { get; }

        int SizeY { get; }

        double DeltaX { get; }

        double DeltaY { get; }

        RegularGridPointPosition PointPosition { get; }

        IVariable<double> X { get; }

        IVariable<double> Y { get; }
    }

    /// <summary>Values at Size1 by Size2 points, whose coordinates X and Y hold, indexed [i, j].</summary>
    public interface IDiscreteGridPointCoverage : ICoverage
    {
        int Size1 { get; }

        int Size2 { get; }

        IVariable<double> X { get; }

        IVariable<double> Y { get; }

        /// <summary>Gives the grid new points; the values stay when the size does.</summary>
        void Resize(int size1, int size2, double[] x, double[] y);
    }

    /// <summary>Whether the X and Y of a regular grid hold the cells' centres or their lower left corners.</summary>
    public enum RegularGridPointPosition
    {
        Cell,
        LowerLeftCornerPoint
    }

    /// <summary>Values on features.</summary>
    public interface IFeatureCoverage : ICoverage
    {
    }

    public interface INetworkLocation : IFeature
    {
    }

    public interface INetworkCoverage : ICoverage
    {
        IVariable<INetworkLocation> Locations { get; }
    }
}
