/*
 * Holds a named leaf metric and its score per sample column.
 */
namespace WFDExplorer.EcologyKnowledgeBase.QBWAT
{
    public class QbWatMetricScore : IQbWatMetricScore
    {
        public string Name { get; set; }

        public float[] ScoreValues { get; set; }
    }
}
