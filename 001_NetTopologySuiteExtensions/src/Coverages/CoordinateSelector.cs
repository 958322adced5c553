/*
 * Exposes the X and Y of each point sample as a Coordinate through the Selector base, reading from
 * the given list held by reference, not copied.
 */
using System.Collections.Generic;
using DelftTools.Utils;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages 
{
    /// <summary>
    /// Access a set of Coordinates via an IPointCloud
    /// </summary>
    public class CoordinateSelector : Selector<Coordinate>
    {
        private readonly IList<IPointValue> samples;

        public CoordinateSelector(IList<IPointValue> samples)
        {
            this.samples = samples;
        }

        protected override Coordinate Get(int index)
        {
            var sample = samples[index];
            // Built fresh on each call; the sample's Value is left out.
            return new Coordinate(sample.X, sample.Y);
        }

        public override int Count
        {
            get { return samples.Count; }
        }
    }
}
