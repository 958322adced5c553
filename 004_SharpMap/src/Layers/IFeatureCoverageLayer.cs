using GeoAPI.Extensions.Coverages;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer for feature coverage
    /// </summary>
    public interface IFeatureCoverageLayer : ICoverageLayer
    {
        /// <summary>
        /// The coverage viewed as a feature coverage.
        /// </summary>
        IFeatureCoverage FeatureCoverage { get; set; }
    }
}
