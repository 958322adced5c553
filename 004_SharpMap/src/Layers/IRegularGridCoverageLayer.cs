using GeoAPI.Extensions.Coverages;

namespace SharpMap.Layers
{
    /// <summary>
    /// Coverage layer for a regular grid; RenderedCoverage can differ from Grid.
    /// </summary>
    public interface IRegularGridCoverageLayer : ICoverageLayer
    {
        /// <summary>
        /// Gets or sets the grid
        /// </summary>
        IRegularGridCoverage Grid { get; set; }

        /// <summary>
        /// Gets the rendered coverage.
        /// </summary>
        IRegularGridCoverage RenderedCoverage { get; }
    }
}
