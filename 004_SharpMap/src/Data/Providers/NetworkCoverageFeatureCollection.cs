using System.Collections;
using System.Linq;
using GeoAPI.Extensions.Coverages;

namespace SharpMap.Data.Providers
{
    /// <summary>The locations of a network coverage as features, and the coverage as it is rendered.</summary>
    public class NetworkCoverageFeatureCollection : FeatureCollection
    {
        private INetworkCoverage renderedCoverage;

        public INetworkCoverage NetworkCoverage { get; set; }

        /// <summary>The coverage as it is drawn, e.g. at one time; the coverage itself when not set.</summary>
        public INetworkCoverage RenderedCoverage
        {
            get { return renderedCoverage ?? NetworkCoverage; }
            set { renderedCoverage = value; }
        }

        public override IList Features
        {
            get { return NetworkCoverage.Locations.Values.Cast<object>().ToList(); }
        }
    }
}
