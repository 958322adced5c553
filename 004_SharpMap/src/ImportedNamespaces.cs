// Namespaces that files here import and that hold no type of their own here.
namespace SharpMap.SpatialOperations.FeatureProviderMasks
{
}

namespace NetTopologySuite.Extensions.Networks
{
}

namespace NetTopologySuite.Extensions.CoordinateSystems
{
}

namespace DelftTools.Units
{
}
