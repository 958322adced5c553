/*
 * Contract for a coverage layer over a network coverage that exposes separate sublayers for its
 * locations and its segments.
 */
using GeoAPI.Extensions.Coverages;
using SharpMap.Api;

namespace SharpMap.Layers
{
    public interface INetworkCoverageGroupLayer : ICoverageLayer
    {
        INetworkCoverage NetworkCoverage { get; set; }

        NetworkCoverageLocationLayer LocationLayer { get; }

        NetworkCoverageSegmentLayer SegmentLayer { get; }
    }
}
