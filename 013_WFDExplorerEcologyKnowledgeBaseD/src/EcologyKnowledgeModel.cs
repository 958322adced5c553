using DelftTools.Utils.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees.Importer;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees
{
    /// <summary>
    /// Models used in WFD Explorer eco module.
    /// </summary>
    public class EcologyKnowledgeModel : Unique<long>, IKnowledgeBaseModel
    {
        private EcologyKnowledgeModelData ecologyKnowledgeModelData;
        private Dictionary<string, List<IEcologicalVariable>> supportedEcologicalVariables;

        /// <summary>
        /// Returns the <see cref="ISubstance"/> of all water types, substance is not specified per water type.
        /// </summary>
        public ISubstance WaterSubstance
        {
            get { return EcologyKnowledgeModelData.WaterSubstance; }
        }

        /// <summary>
        /// Returns all physico-chemical variables (= control variables).
        /// </summary>
        public IEnumerable<IEcologicalVariable> SupportedControlVariables
        {
            get { return EcologyKnowledgeModelData.ControlVariables; }
        }

        /// <summary>
        /// Returns all metrics.
        /// </summary>
        public IEnumerable<IEcologicalVariable> SupportedMetrics
        {
            get { return EcologyKnowledgeModelData.Metrics; }
        }

        /// <summary>
        /// Returns all water bodies.
        /// </summary>
        public IEnumerable<IWaterType> SupportedWaterTypes
        {
            get { return EcologyKnowledgeModelData.WaterTypes; }
        }

        public EcologyKnowledgeModelData EcologyKnowledgeModelData
        {
            get
            {
                // Loaded lazily on first access from the six CSV tables and cached afterwards, so
                // later calls never reread the files.
                return ecologyKnowledgeModelData ?? (ecologyKnowledgeModelData = EcologyModelImporter.Import (
                    "WaterTypes.csv", "EcoRules.csv", "EKR.csv",
                    "ControlVariables.csv", "Metrics.csv", "VariablesCluster.csv"));
            }
        }
        public IEcologicalVariable TotalMetric { get { return EcologyKnowledgeModelData.TotalMetric; } }

        /// <summary>
        /// Method that defines how to calculate metrics.
        /// </summary>
        /// <param name="waterType"> object that defines type of water. (links to actual water body characteristic)</param>
        /// <param name="controlVariables">Collection of all physico-chemical variables with their name and value.</param>
        /// <returns>Collection of metric names and their scores.</returns>
        public IDictionary<IEcologicalVariable, IEcoResult> CalculateMetrics(IWaterType waterType,
              IDictionary<IEcologicalVariable, float> controlVariables)
        {
            //metrics
            var results = new Dictionary<IEcologicalVariable, IEcoResult>();
            // Only the concrete WaterType carries Cluster, so any other IWaterType implementation
            // fails this cast.
            var groupName = ((WaterType) waterType).Cluster;

            //ECOLT metric
            IEcologicalVariable totalMetric = null;
            // -999.9 is the no-value marker and also seeds the running minimum.
            float ecoltMetricValue = EcologyConstants.NoDataValue;

            foreach (IEcologicalVariable metric in SupportedMetrics)
            {
                // Added support to handle TOTAL metric as a special case. 
                if (metric.Name == "ECOLT")
                {
                    totalMetric = metric;
                    continue;
                }

                //find endnode
                string endNode = FindEndNode(groupName, metric.Name, "T1", controlVariables);

                //no endnode returns no result
                if (endNode == "")
                {
                    var result = new EcoResult {Score = EcologyConstants.NoDataValue, Number = 0, Dev = EcologyConstants.NoDataValue};
                    results.Add(metric, result);
                    continue;
                }

                // End node rules are keyed as cluster_metric_endnode, for example "C1_FISH_E3".
                string endNodeRuleId = groupName + "_" + metric.Name + "_" + endNode;

                var endNodeRule = EcologyKnowledgeModelData.EndNodeRules.FirstOrDefault(kr => kr.NodeId == endNodeRuleId);

                var ecoResult = new EcoResult();
                // Throws if the tree reached an end node with no matching EndNodeRule, because
                // FirstOrDefault then returns null.
                ecoResult.Score = endNodeRule.Ekr;
                ecoResult.Number = endNodeRule.N;
                ecoResult.Dev = endNodeRule.Dev;

                results.Add(metric, ecoResult);
                // Keep track of the minimum
                if (ecoltMetricValue == EcologyConstants.NoDataValue || ecoltMetricValue > ecoResult.Score )
                {
                    ecoltMetricValue = ecoResult.Score;
                }

            }
            var totalResult = new EcoResult()
                {Score = (ecoltMetricValue > 0 && ecoltMetricValue <= 1) ? ecoltMetricValue : EcologyConstants.NoDataValue};

            if (totalMetric != null)
            {
                // ECOLT appears in the results only when the metric list contains it.
                results.Add(totalMetric, totalResult);
            }

            return results;
        }

        /// <summary>
        /// Walks one metric's tree for a cluster from the given decision node down to an end node,
        /// returning "" when the node has no rule.
        /// </summary>
        private string FindEndNode(string clusterName, string metricName, string decision,
                                   IDictionary<IEcologicalVariable, float> controlVariables)
        {
            var importedKnowledgeRule = EcologyKnowledgeModelData.KnowledgeRules.FirstOrDefault(dt => dt.ClusterName == clusterName && dt.MetricName == metricName && dt.DecisionNode == decision);

            if (importedKnowledgeRule == null) return "";

            var controlVariable = EcologyKnowledgeModelData.ControlVariables.FirstOrDefault(cv => cv.Name == importedKnowledgeRule.ControlVariable);

            // Values strictly below the threshold go to LowerNode; values equal to or above it go
            // to HigherNode. The indexer throws when the input lacks this control variable.
            var nextNode = controlVariables[controlVariable] < importedKnowledgeRule.ControlValue ? importedKnowledgeRule.LowerNode : importedKnowledgeRule.HigherNode;

            //we assume all endnodes start with E, all node start with T
            return nextNode.StartsWith("E") ? nextNode : FindEndNode(clusterName, metricName, nextNode, controlVariables);
        }

        /// <summary>
        /// Method that defines how to determine the name of image file.
        /// </summary>
        /// <param name="languageCode">language code indicating user interface language.</param>
        /// <param name="waterType"> object that defines type of water.</param>
        /// <param name="metric"> metric.</param>
        /// <returns>Image file name.</returns>
        public string PictureFileName(string languageCode, IWaterType waterType, IEcologicalVariable metric)
        {
            // Gives an empty name when either the water type or the metric is null, for example
            // "en_C1_FISH.png".
            return waterType != null && metric != null
                       ? languageCode + "_" + ((WaterType) waterType).Cluster + "_" + metric.Name + ".png"
                       : "";
        }

        /// <summary>
        /// Retrieve a collection of supported control variables for the specified water type
        /// </summary>
        /// <param name="waterType"></param>
        /// <returns></returns>
        public IEnumerable<IEcologicalVariable> GetControlVariablesForWaterType(IWaterType waterType)
        {
            if (waterType == null)
            {
                throw new ArgumentNullException("waterType");
            }

            // The per-type lists are built for every water type on first call and kept; later
            // changes to the model data are not picked up.
            if (supportedEcologicalVariables == null)
            {
                supportedEcologicalVariables = new Dictionary<string, List<IEcologicalVariable>>();
                foreach (var waterTypeInModel in EcologyKnowledgeModelData.WaterTypes)
                {
                    // Duplicate water type names make Add throw.
                    supportedEcologicalVariables.Add(waterTypeInModel.Name, GetSupportedEcologicalVariables(waterTypeInModel).ToList());
                }
             } 

            // Throws KeyNotFoundException for a name not among the model's water types.
            return supportedEcologicalVariables[waterType.Name];
        }

        private IEnumerable<IEcologicalVariable> GetSupportedEcologicalVariables(IWaterType waterType)
        {
            // Distinct leaves one name per variable even when the cluster table lists a
            // combination twice.
            IEnumerable<string> supportedControlVariables =
                EcologyKnowledgeModelData.ControlVariablesPerCluster
                .Where(dt => dt.ClusterName == ((WaterType)waterType).Cluster)
                .Select(dt => dt.ControlVariableName).Distinct();

            return EcologyKnowledgeModelData.ControlVariables.Where(v => supportedControlVariables.Contains(v.Name));
        }

        public bool IsControlVariableValid(string controlVariableName, float value)
        {
            // Unknown names give false rather than an error.
            var controlVariable = SupportedControlVariables.ToList().FirstOrDefault(cv => cv.Name == controlVariableName);
            return controlVariable != null && controlVariable.IsValid(value);
        }
    }
}
