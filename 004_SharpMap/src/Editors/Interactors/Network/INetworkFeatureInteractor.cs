using GeoAPI.Extensions.Networks;
using SharpMap.Api;

namespace SharpMap.Editors.Interactors.Network
{
    /// <summary>
    /// An interactor that edits features belonging to a network.
    /// </summary>
    public interface INetworkFeatureInteractor
    {
        /// <summary>
        /// Gets or sets the network.
        /// </summary>
        /// <value>The network.</value>
        INetwork Network { set; get; }
    }
}
