using System.Drawing;
using SharpMap.Api;
using SharpMap.Rendering;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    /// <summary>Draws the features of its data source with its style, or with the theme's style for each feature.</summary>
    public class VectorLayer : Layer
    {
        public VectorLayer()
        {
            Style = new VectorStyle();
        }

        public virtual VectorStyle Style { get; set; }

        public override void OnRender(Graphics g, IMap map)
        {
            foreach (var feature in Features)
            {
                var style = Theme != null ? (VectorStyle)Theme.GetStyle(feature) : Style;
                VectorRenderingHelper.RenderGeometry(g, map, feature.Geometry, style, null, true);
            }
        }
    }
}
