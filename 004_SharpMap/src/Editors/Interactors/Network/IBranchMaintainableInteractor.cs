using SharpMap.Api;
using SharpMap.Api.Editors;

namespace SharpMap.Editors.Interactors.Network
{
    /// <summary>
    /// A network feature interactor with the ability to stop on a snap result.
    /// </summary>
    public interface IBranchMaintainableInteractor
    {
        /// <summary>
        /// Stops the interactor on a snap result.
        /// </summary>
        /// <param name="snapResult">The snap result.</param>
        /// <param name="stayOnSameBranch">if set to <c>true</c> the interactor stays on the same branch.</param>
        void Stop(SnapResult snapResult, bool stayOnSameBranch);
    }
}
