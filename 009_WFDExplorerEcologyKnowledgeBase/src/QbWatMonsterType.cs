namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// Level of the spatial unit a sample belongs to.
    /// </summary>
    public enum QbWatMonsterType
    {
        SurfaceWaterUnit,
        Waterbody,
        Ecotope
    }
}
