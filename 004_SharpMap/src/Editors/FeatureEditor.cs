using SharpMap.Api.Editors;

namespace SharpMap.Editors
{
    /// <summary>The editor of a layer whose features are not edited on the map.</summary>
    public class FeatureEditor : IFeatureEditor
    {
    }
}
