using System.Collections.Generic;

namespace WFDExplorer.EcologyKnowledgeBase
{
    /// <summary>
    /// The interface to retrieve sample data from KRW > QbWat > file
    /// </summary>
    public interface IQbwatSampleInput
    {
        /// <summary>
        /// Krwp path filename qbwat component service
        /// </summary>
        QbwatType QbwatType { get; }

        /// <summary>
        /// dataTable with columns samplename,measurepointname, type, a-type, subtype1..., subtype2..., category and value
        /// </summary>
        IList<ISampleInput> Samples { get; }
    }
}
