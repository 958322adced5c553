/*
 * A concrete class, not an interface: sample name, measure point and QbWatMonsterType.
 */
namespace WFDExplorer.EcologyKnowledgeBase
{
    public class IQbWatSample
    {
        public string Name { get; set; }
        public string MeasurePointName {get;set;}
        public QbWatMonsterType MonsterType { get; set; }
    }
}
