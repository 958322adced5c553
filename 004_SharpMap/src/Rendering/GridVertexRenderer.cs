/*
 * Maps a RenderModeVertex choice to the coverage renderer used for vertex values. The setter is
 * the only place that assigns CoverageRenderer, and it creates a new renderer on each assignment.
 * Until the setter runs, CoverageRenderer is null.
 */
using System;
using System.Drawing;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Rendering
{
    public class GridVertexRenderer
    {
        private IGridCoverageRenderer coverageRenderer;

        private RenderModeVertex renderModeVertex;

        public IGridCoverageRenderer CoverageRenderer
        {
            get { return coverageRenderer; }
        }

        public RenderModeVertex RenderModeVertex
        {
            get { return renderModeVertex; }
            set
            {
                // The mode is stored before the switch. For an unlisted value the exception leaves
                // this new mode stored, while CoverageRenderer keeps the renderer it had before.
                renderModeVertex = value;

                // Point mode passes 12, the same size as GridVertexPointCoverageRenderer's
                // default. The two number modes both label vertices and differ only in whether the
                // text is colored by the theme.
                switch (renderModeVertex)
                {
                    case RenderModeVertex.Point:
                        coverageRenderer = new GridVertexPointCoverageRenderer(12);
                        break;
                    case RenderModeVertex.Line:
                        coverageRenderer = new GridVertexLineCoverageRenderer();
                        break;
                    case RenderModeVertex.FillSmooth:
                        coverageRenderer = new GridVertexFillCoverageRenderer();
                        break;
                    case RenderModeVertex.ColoredNumbers:
                        coverageRenderer = new GridLabelCoverageRenderer(GridElementType.Vertices, true);
                        break;
                    case RenderModeVertex.MonoNumbers:
                        coverageRenderer = new GridLabelCoverageRenderer(GridElementType.Vertices, false);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("value");
                }
            }
        }
    }
}
