using System.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using SharpMap.Api;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>The cells of a regular grid coverage with one value for each cell, in cell order.</summary>
    internal class CartesianValueVerticesGrid : CartesianVerticesGrid
    {
        private readonly IList<double> values;

        public CartesianValueVerticesGrid(IRegularGridCoverage coverage, IList<double> values, ITheme theme) : base(coverage)
        {
            this.values = values;
        }

        public double GetValue(int cellIndex)
        {
            return values[cellIndex];
        }
    }
}
