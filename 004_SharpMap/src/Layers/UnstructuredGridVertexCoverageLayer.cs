/*
 * Draws coverage values defined at grid vertices, using a vertex renderer whose mode defaults to
 * smooth fill and can be changed through RenderMode, which forces a redraw. Drawing is skipped
 * when no values are available.
 */
using DelftTools.Utils.ComponentModel;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api;
using SharpMap.Rendering;
using System;
using System.Drawing;


namespace SharpMap.Layers
{
    public class UnstructuredGridVertexCoverageLayer : UnstructuredGridCoverageBaseLayer
    {
        
        private readonly GridVertexRenderer gridVertexRenderer;

        public UnstructuredGridVertexCoverageLayer()
        {
            gridVertexRenderer = new GridVertexRenderer()
            {
                RenderModeVertex = RenderModeVertex.FillSmooth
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

        /// <summary>
        /// Marks each value of this coverage as located at a point.
        /// </summary>
        protected override Type GetGeometryType()
        {
            return typeof(IPoint);
        }

        protected override void OnRenderCore(Graphics g, ITheme theme)
        {
            // Reads the current values for argument 0, and the count check below leaves the map
            // blank rather than calling the renderer with nothing to draw.
            var currentValues = GetCurrentValues(0);

            if (currentValues.Count == 0)
            {
                return;
            }

            RenderValues(gridVertexRenderer.CoverageRenderer, theme, currentValues);
        }
    }
}
