/*
 * Lists three kinds: Fish, Macrophytes and Abundance.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public enum SpeciesType
    {
        Fish,
        Macrophytes,
        Abundance
    }
}
