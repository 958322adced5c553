/*
 * Defines an ecology model bound to one WaterSubstance. It exposes the control variables, metrics
 * and water types it supports. CalculateMetrics maps a water type and control variable values to
 * results keyed by metric variable.
 */
using System.Collections.Generic;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// Interface for an ecology model.
    /// </summary>
    public interface IKnowledgeBaseModel : IUnique<long>
    {
        /// <summary>
        /// The water substance this knowledgebase model is valid for.
        /// </summary>
        ISubstance WaterSubstance { get; }


        IEnumerable<IEcologicalVariable> SupportedControlVariables { get; }

        IEnumerable<IEcologicalVariable> SupportedMetrics { get; }

        IEnumerable<IWaterType> SupportedWaterTypes { get; }
       
        IEcologicalVariable TotalMetric { get; }

        IDictionary<IEcologicalVariable, IEcoResult> CalculateMetrics(IWaterType waterType, IDictionary<IEcologicalVariable, float> controlVariables);

        string PictureFileName(string languageCode, IWaterType waterType, IEcologicalVariable metric);

        IEnumerable<IEcologicalVariable> GetControlVariablesForWaterType(IWaterType waterType);

        /// <summary>
        /// Checks a value by control variable name, not by variable object.
        /// </summary>
        bool IsControlVariableValid(string controlVariableName, float value);
    }
}
