using System;
using DelftTools.Utils;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// Similar to <see cref="IFunctionAttributes"/>, but allows for adding custom properties.
    /// </summary>
    public interface IWFDVariable : IUnique<long>, INameable, IEquatable<IWFDVariable>, IComparable, IComparable<IWFDVariable>
    {
        /// <summary>
        /// Name shown to users; Name from INameable stays the identifying key.
        /// </summary>
        string DisplayName { get; }

        string Description { get; }

        string Unit { get; }

        /// <summary>
        /// Format string used when displaying values.
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Check if a value is valid.
        /// </summary>
        /// <param name="value">Value to check, NoDataValue is always valid.</param>
        /// <returns>True if the value is either NoDataValue or is between MinValue and MaxValue.</returns>
        bool IsValid(float value);
    }
}
