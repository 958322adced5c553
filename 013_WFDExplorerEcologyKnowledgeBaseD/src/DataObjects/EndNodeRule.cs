/*
 * Result for one decision tree end node, keyed by cluster, metric and end node joined with
 * underscores.
 */
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class EndNodeRule : Unique<long>
    {
        public string NodeId { get; set; }
        public float Ekr { get; set; }
        public int N { get; set; }
        public float Dev { get; set; }
    }
}
