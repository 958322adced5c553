/*
 * A WFD variable with a settable calculation id, waste load unit, decay settings and reference
 * concentration.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public interface ISubstance : IWFDVariable
    {

        int CalculationId { get; set; }

        string WasteLoadUnit { get; }

        bool UseDecay { get; }

        float Decay { get; }

        float TemperatureCoefficient { get; }

        float ReferenceConcentration { get; }
    }
}
