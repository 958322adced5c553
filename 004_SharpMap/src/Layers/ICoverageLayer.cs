using System;
using SharpMap.Api.Layers;

namespace SharpMap.Layers
{
    /// <summary>
    /// Base type for coverage layers
    /// </summary>
    public interface ICoverageLayer : ILayer, ICloneable, IDisposable
    {
        /// <summary>
        /// Gets the coverage
        /// </summary>
        GeoAPI.Extensions.Coverages.ICoverage Coverage { get; set; }

        /// <summary>
        /// Gets the minimum value of the data
        /// </summary>
        IComparable MinValue { get; }

        /// <summary>
        /// Gets the maximum value of the data
        /// </summary>
        IComparable MaxValue { get; }
    }
}
