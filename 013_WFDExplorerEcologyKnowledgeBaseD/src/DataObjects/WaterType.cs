/*
 * A named water type tied to the cluster that its rules are looked up by.
 */
using System;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class WaterType : Unique<long>, IWaterType
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Cluster { get; set; }
        public string ClusterName { get; set; }
        public String ClusterLink { get; set; }
        /// <summary>
        /// The text n.a. gives null, and any other value must be an absolute URI or the Uri
        /// constructor throws.
        /// </summary>
        public Uri Link { get { return ClusterLink == "n.a." ? null : new Uri(ClusterLink); } }

        //used for data binding
        public override string ToString()
        {
            return Name;
        }
    }
}
