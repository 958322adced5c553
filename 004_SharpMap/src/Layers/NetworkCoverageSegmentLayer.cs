namespace SharpMap.Layers
{
    /// <summary>The segments of a network coverage, as a vector layer.</summary>
    public class NetworkCoverageSegmentLayer : VectorLayer
    {
    }
}
