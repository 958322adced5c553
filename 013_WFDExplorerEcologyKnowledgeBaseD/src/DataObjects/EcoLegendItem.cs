/*
 * Holds one legend class: a named value range from Min to Max, shown in a given color and
 * displayed by its name.
 */
using System.Drawing;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    public class EcoLegendItem : Unique<long>, IEcoLegendItem
    {
        public string Name { get; set; }

        public float Min { get; set; }
        public float Max { get; set; }

        public Color Color { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
