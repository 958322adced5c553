namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// What a sample was taken of: the water, the macrophytes, or both.
    /// </summary>
    public enum QbWatMonsterType
    {
        Water,
        Macrophytes,
        BothMacrophyteAndWater
    }
}
