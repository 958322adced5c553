namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// QBWAT Aquatic flora or Fish
    /// </summary>
    public enum QbwatType
    {
        /// <summary>
        /// QBWAT Fish KRW
        /// </summary>
        Faunal,

        /// <summary>
        /// QBWAT Aquatic flora KRW
        /// </summary>
        Floral
    }
}
