/*
 * A named legend band from Min to Max, drawn in Color, with a long id.
 */
using System.Drawing;
using DelftTools.Utils.Data;

namespace WFDExplorer.EcologyKnowledgeBase
{
    public interface IEcoLegendItem : IUnique<long>
    {
        string Name { get; }
        float Min { get; }
        float Max { get;  }
        Color Color { get; }
    }
}
