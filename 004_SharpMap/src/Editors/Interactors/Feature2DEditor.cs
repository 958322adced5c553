namespace SharpMap.Editors.Interactors
{
    /// <summary>The editor of a layer of two-dimensional features.</summary>
    public class Feature2DEditor : FeatureEditor
    {
        public Feature2DEditor(object editableObject)
        {
        }
    }
}
