/*
 * Carries a settable Score, Number and Dev for each calculated metric.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public interface IEcoResult
    {
        float Score { get; set; }
        int Number { get; set; }
        float Dev { get; set; }
    }
}
