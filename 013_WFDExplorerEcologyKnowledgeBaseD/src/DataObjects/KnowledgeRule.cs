/*
 * One decision tree split node, found by its cluster, metric and node name.
 */
using System;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class KnowledgeRule : Unique<long>
    {
        public string ClusterName { get; set; }
        public string MetricName { get; set; }
        public string DecisionNode { get; set; }
        public String ControlVariable { get; set; }
        /// <summary>
        /// Values strictly below this lead to LowerNode, and equal or higher values lead to
        /// HigherNode.
        /// </summary>
        public float ControlValue { get; set; }
        public String HigherNode { get; set; }
        public String LowerNode { get; set; }
    }
}
