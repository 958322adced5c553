using System.Collections;

namespace SharpMap.Api
{
    /// <summary>Source of the features a layer shows.</summary>
    public interface IFeatureProvider
    {
        IList Features { get; }
    }
}
