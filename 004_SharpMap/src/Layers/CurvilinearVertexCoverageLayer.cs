/*
 * Renders the values at the vertices of a curvilinear coverage by giving the base layer the
 * coverage renderer of a GridVertexRenderer, which starts in point mode. Setting RenderMode
 * changes that renderer's mode and sets RenderRequired, marking the layer for drawing again.
 */
using DelftTools.Utils.ComponentModel;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    /// <summary>
    /// Coverage layer for rendering vertex values for a curvilinear coverage
    /// </summary>
    public class CurvilinearVertexCoverageLayer : CurvilinearCoverageBaseLayer
    {
        private readonly GridVertexRenderer gridVertexRenderer;

        public CurvilinearVertexCoverageLayer()
        {
            gridVertexRenderer = new GridVertexRenderer
                                     {
                                         RenderModeVertex = RenderModeVertex.Point
                                     };
        }

        [PropertyGrid]
        public RenderModeVertex RenderMode
        {
            get { return gridVertexRenderer.RenderModeVertex; }
            set 
            { 
                gridVertexRenderer.RenderModeVertex = value;
                RenderRequired = true;
            }
        }

        protected override IGridCoverageRenderer Renderer
        {
            get { return gridVertexRenderer.CoverageRenderer; }
        }
    }
}
