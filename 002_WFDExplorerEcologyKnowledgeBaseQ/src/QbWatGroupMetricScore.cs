/*
 * Holds a named metric with its score per sample column, the nested submetric scores beneath it
 * and, for a top-level result, the samples those score columns belong to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WFDExplorer.EcologyKnowledgeBase.QBWAT
{
    public class QbWatGroupMetricScore : IQbWatMetricScore
    {
        public QbWatGroupMetricScore()
        {
            Submetrics = new Collection<IQbWatMetricScore>();
        }

        public string Name { get; set; }

        public float[] ScoreValues { get; set; }

        public ICollection<IQbWatMetricScore> Submetrics { get; set; }

        public List<IQbWatSample> Samples { get; set; }
    }
}
