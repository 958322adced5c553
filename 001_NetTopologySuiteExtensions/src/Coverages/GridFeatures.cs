using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>A cell of a regular grid coverage, picked on the map: its outline and its X and Y.</summary>
    public class RegularGridCoverageCell : Feature
    {
        public double X { get; set; }

        public double Y { get; set; }

        public IRegularGridCoverage RegularGridCoverage { get; set; }
    }

    /// <summary>A vertex, edge or cell of an unstructured grid, picked on the map, by its index.</summary>
    public class UnstructuredGridFeature : Feature
    {
        public int Index { get; set; }

        public UnstructuredGridFeatureType Type { get; set; }

        public UnstructuredGrid UnstructuredGrid { get; set; }
    }
}
