using System.Collections.Generic;

namespace WFDExplorer.EcologyKnowledgeBase
{
    //The IEcoLegendItem is a more specific and detailed extension of the <see cref="ICategoricalValueAttribute"/>
    //which was specifically added because it was useful in this context.

    public interface IEcologicalVariable : IWFDVariable
    {
        /// <summary>
        /// Group gives a key and GroupName a display label.
        /// </summary>
        string Group { get; }

        string GroupName { get; }

        string AttributeName { get; }

        /// <summary>
        /// Settable, which lets one variable be marked as a metric instead of a control variable.
        /// </summary>
        bool IsMetric { get; set; }

        /// <summary>
        /// 
        /// Gets the minimum value for this attribute. Evaluate <see cref="IWFDVariable.IsValid"/> for actual validation checks.
        /// 
        /// </summary>
        float MinValue { get; }

        /// <summary>
        /// 
        /// Gets the maximum value for this attribute. Evaluate <see cref="IWFDVariable.IsValid"/> for actual validation checks.
        /// 
        /// </summary>
        float MaxValue { get; }

        /// <summary>
        /// Colour bands used to classify values of this variable.
        /// </summary>
        IList<IEcoLegendItem> EcoLegend { get; }
    }
}
