using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api;
using SharpMap.Api.Layers;

namespace SharpMap.Layers
{
    public static class SharpMapLayerFactory
    {
        /// <summary>
        /// The layer that shows the provider's data: samples as a point cloud, a regular grid's cells,
        /// a curvilinear grid's points, an unstructured grid's vertex values, other features as vectors.
        /// </summary>
        public static ILayer CreateLayer(IFeatureProvider provider)
        {
            var coverage = provider == null || provider.GetFeatureCount() == 0 ? null : provider.GetFeature(0) as ICoverage;
            Layer layer;
            if (provider != null && typeof(IPointValue).IsAssignableFrom(provider.FeatureType))
            {
                layer = new PointCloudLayer();
            }
            else if (coverage is IRegularGridCoverage)
            {
                layer = new CurvilinearCellCoverageLayer { Coverage = coverage };
            }
            else if (coverage is IDiscreteGridPointCoverage)
            {
                layer = new CurvilinearVertexCoverageLayer { Coverage = coverage };
            }
            else if (coverage is UnstructuredGridVertexCoverage)
            {
                layer = new UnstructuredGridVertexCoverageLayer { Coverage = coverage };
            }
            else
            {
                layer = new VectorLayer();
            }
            layer.DataSource = provider;
            return layer;
        }
    }
}
