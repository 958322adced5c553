/*
 * A named metric with an array of score values, both settable.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public interface IQbWatMetricScore
    {
        string Name { get; set; }
        float[] ScoreValues { get; set; }
    }
}
