// Stand-in for the maker's GeoAPI extensions (GeoAPI.Extensions.Coverages): samples (x, y, value) and
// a feature holding a list of them.
using System.Collections.Generic;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;

namespace GeoAPI.Extensions.Coverages
{
    public interface IPointValue : IFeature
    {
        double X { get; set; }

        double Y { get; set; }

        double Value { get; set; }
    }

    public interface IPointCloud : IFeature
    {
        string Name { get; set; }

        IList<IPointValue> PointValues { get; set; }

        ICoordinateSystem CoordinateSystem { get; set; }
    }
}
