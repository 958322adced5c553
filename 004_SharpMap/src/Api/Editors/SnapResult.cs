namespace SharpMap.Api.Editors
{
    /// <summary>Where an edit snapped to.</summary>
    public class SnapResult
    {
    }
}
