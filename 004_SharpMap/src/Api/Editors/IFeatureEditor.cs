namespace SharpMap.Api.Editors
{
    /// <summary>Edits the features of a layer.</summary>
    public interface IFeatureEditor
    {
    }
}
