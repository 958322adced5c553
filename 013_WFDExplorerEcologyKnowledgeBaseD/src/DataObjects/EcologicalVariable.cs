/*
 * Describes an ecological variable whose valid range comes from its legend classes. MinValue and
 * MaxValue take the lowest and highest bound over EcoLegend. IsValid checks a value against that
 * range and also requires whole numbers unless Format is "f".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DelftTools.Utils.Aop;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    [Entity]
    public class EcologicalVariable : WFDVariable, IEcologicalVariable
    {
        public EcologicalVariable()
        {
            EcoLegend = new List<IEcoLegendItem>();
        }
        
        public string Group { get; set; }
    
        public string GroupName { get; set; }

        public string AttributeName { get; set; }

        public bool IsMetric { get; set; }

        public float MinValue
        {
            get
            {
                // A NaN bound counts as open, e.g. legend mins of NaN and 2 give float.MinValue;
                // an empty legend leaves the range fully open.
                return EcoLegend.Count != 0
                    ? EcoLegend.Min(eli => float.IsNaN(eli.Min) ? float.MinValue : eli.Min)
                    : float.MinValue;
            }
        }

        public float MaxValue
        {
            get
            {
                return EcoLegend.Count != 0
                    ? EcoLegend.Max(eli => float.IsNaN(eli.Max) ? float.MaxValue : eli.Max)
                    : float.MaxValue;
            }
        }
        
        public IList<IEcoLegendItem> EcoLegend { get; private set; }

        public override bool IsValid(float value)
        {
            if (Format == "f")
            {
                return value >= MinValue && value <= MaxValue;
            }
            else // integer classes
            {
                // IEEERemainder(3.0, 1) is 0 but IEEERemainder(2.5, 1) is 0.5, so 2.5 fails.
                return value >= MinValue && value <= MaxValue &&
                       (Math.IEEERemainder(value, 1) == 0);
            }
        }

        public override bool Equals(object obj)
        {
            // A non-variable becomes null here, which the name-based Equals rejects.
            return Equals(obj as IWFDVariable);
        }
    }
}
