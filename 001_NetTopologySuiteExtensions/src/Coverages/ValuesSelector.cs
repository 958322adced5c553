/*
 * Exposes the Value of each point sample as a double through the Selector base; the given list is
 * held by reference, so Count and Get follow later changes to it.
 */
using System.Collections.Generic;
using DelftTools.Utils;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages 
{
    public class ValuesSelector : Selector<double>
    {
        private readonly IList<IPointValue> samples;

        public ValuesSelector(IList<IPointValue> samples)
        {
            this.samples = samples;
        }

        protected override double Get(int index)
        {
            var sample = samples[index];
            return sample.Value;
        }

        public override int Count
        {
            get { return samples.Count; }
        }
    }
}
