/*
 * Read-only view of one sample: its names, Type, AType, Zone and two separate abundance lists of
 * the same ISpeciesAbundance shape, so entries are told apart by list.
 */
using System.Collections.Generic;

namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// Qbwat Sample used by WFDExplorer, ek3, QBWAT
    /// </summary>
    public interface ISampleInput
    {
        string SampleName { get; }
        string MeasurePointName { get; }
        string Type { get; }
        string AType { get; }
        string Zone { get; }
        IList<ISpeciesAbundance> SpeciesAbundances { get; }
        IList<ISpeciesAbundance> ValuesAbundances { get; }
    }
}
