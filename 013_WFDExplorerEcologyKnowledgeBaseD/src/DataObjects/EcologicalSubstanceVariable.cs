/*
 * An ecological variable that also carries substance settings: waste load unit, a decay switch and
 * rate, a temperature coefficient and a reference concentration.
 */
using PostSharp.Extensibility;
using DelftTools.Utils.Aop;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    [Entity(FireOwnerEvents = false)]
    public class EcologicalSubstanceVariable : EcologicalVariable, ISubstance
    {
        [NoNotifyPropertyChange]
        public int CalculationId { get; set; }

        private string wasteLoadUnit;
        public string WasteLoadUnit { get { return wasteLoadUnit; } set { wasteLoadUnit = value; } }
        private bool useDecay;
        public bool UseDecay { get { return useDecay; } set { useDecay = value; } }
        private float decay;
        public float Decay { get { return decay; } set { decay = value; } }
        private float temperatureCoefficient;
        public float TemperatureCoefficient { get { return temperatureCoefficient; } set { temperatureCoefficient = value; } }
        private float referenceConcentration;
        public float ReferenceConcentration { get { return referenceConcentration; } set { referenceConcentration = value; } }

        /// <summary>
        /// Equality goes to the IWFDVariable overload of Equals, so any object that is not an
        /// IWFDVariable reaches it as null through the as cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IWFDVariable);
        }

        /// <summary>
        /// Hashing stays with the base class, and only Equals is redirected here.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
