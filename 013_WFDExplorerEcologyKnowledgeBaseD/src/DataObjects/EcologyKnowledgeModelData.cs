/*
 * Holds the imported knowledge base: decision rules, end node results, water types, metrics,
 * control variables and their cluster links, plus one substance shared by all water types. The
 * constructor creates every collection empty, and callers fill them through the lists because the
 * setters are private.
 */
using System.Collections.Generic;
using System.Linq;
using DelftTools.Utils.Data;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class EcologyKnowledgeModelData : Unique<long>
    {
        public IList<KnowledgeRule> KnowledgeRules { get; private set; }
        public IList<EndNodeRule> EndNodeRules { get; private set; }
        public IList<IWaterType> WaterTypes { get; private set; }
        public IList<IEcologicalVariable> Metrics { get; private set; }
        public IList<IEcologicalVariable> ControlVariables { get; private set; }
        public IList<ControlVariableClusterCombination> ControlVariablesPerCluster { get; private set; }
        public ISubstance WaterSubstance { get; set; }
        /// <summary>
        /// Returns null when no metric is named ECOLT. The model skips that metric when walking the
        /// tree and gives it the lowest score of the other metrics instead.
        /// </summary>
        public IEcologicalVariable TotalMetric { get { return Metrics.FirstOrDefault(m => m.Name == "ECOLT"); } }

        public EcologyKnowledgeModelData()
        {
            KnowledgeRules = new List<KnowledgeRule>();
            EndNodeRules = new List<EndNodeRule>();
            WaterTypes = new List<IWaterType>();
            Metrics = new List<IEcologicalVariable>();
            ControlVariables = new List<IEcologicalVariable>();
            ControlVariablesPerCluster = new List<ControlVariableClusterCombination>();
        }
    }
}
