/*
 * Holds one metric result: the score, the count and the deviation taken from an end node rule.
 */
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class EcoResult : IEcoResult
    {
        public float Score { get; set; }
        public int Number { get; set; }
        public float Dev { get; set; }
    }
}
