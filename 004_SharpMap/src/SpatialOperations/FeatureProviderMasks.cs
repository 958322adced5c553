// Namespaces that operation files import; their types live in SharpMap.SpatialOperations and
// GeoAPI.Extensions.Coverages.
namespace SharpMap.SpatialOperations.FeatureProviderMasks
{
}

namespace NetTopologySuite.Extensions.Networks
{
}
