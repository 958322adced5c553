/*
 * Read-only abundance entry: main and species names, Ext and Unt strings, and a float Abundance.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// V3 gegevens
    /// </summary>
    public interface ISpeciesAbundance
    {
        string MainName { get; }
        string SpeciesName { get; }
        string Ext { get; }
        string Unt { get; }
        float Abundance { get; }
    }
}
