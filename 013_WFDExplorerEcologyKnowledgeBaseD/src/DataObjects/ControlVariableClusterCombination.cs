/*
 * Links a cluster to one control variable that water types in that cluster may use.
 */
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class ControlVariableClusterCombination : Unique<long>
    {
        public string ClusterName { get; set; }
        public string ControlVariableName { get; set; }
    }
}
