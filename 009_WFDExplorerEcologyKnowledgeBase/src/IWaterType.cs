/*
 * A water type identified by a long id, with name and description.
 */
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase
{
    public interface IWaterType : IUnique<long>
    {
        string Name { get; }
        string Description { get; }
    }
}
