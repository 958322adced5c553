/*
 * Checks the map drawing code with small, hand-checkable cases: line clipping, the fuzzy quad tree
 * index, culling a regular grid to the map view, each grid coverage renderer, smooth polygon
 * filling, and the edge and label renderers. The rendering tests share one pipeline: Coverage
 * builds a 2 by 2 grid, Theme maps its values to colours, and Draw runs a render action inside
 * BeginDraw and EndDraw on a 40 by 40 bitmap. Each test then reads single pixels and compares
 * their colour or alpha with what the world-to-pixel mapping predicts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using SharpMap;
using SharpMap.Api;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using Xunit;

namespace Tests.SharpMap
{
    public class RenderingTests
    {
        /// <summary>A 2 by 2 grid of unit cells from (0, 0), with the values 0 to 3 row by row.</summary>
        private static RegularGridCoverage Coverage()
        {
            var coverage = new RegularGridCoverage(2, 2, 1, 1);
            coverage.SetValues(new[] { 0.0, 1, 2, 3 });
            return coverage;
        }

        private static GradientTheme Theme()
        {
            // The gradient runs linearly from red at 0 to blue at 3. A value of 1.5 lies halfway,
            // which gives about (127, 0, 128), the colour the renderer cases expect at the grid
            // centre.
            return new GradientTheme("value", 0, 3, new ColorBlend(new[] { Color.Red, Color.Blue }, new[] { 0f, 1f }), new VectorStyle());
        }

        /// <summary>Draws the world from (0, 0) to (2, 2) onto 40 by 40 pixels.</summary>
        private static Bitmap Draw(Action<IPrimitivesRenderer> render)
        {
            // A new bitmap starts fully transparent, so an alpha of 0 in a test means nothing was
            // painted at that pixel.
            var bitmap = new Bitmap(40, 40);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var renderer = new WorldToScreenRendererWrapper(new GdiPrimitivesRenderer()))
            {
                // The 2 by 2 world fills 40 pixels, so one world unit is 20 pixels. World y grows
                // upward, so pixel (10, 30) maps to world (0.5, 0.5), the middle of the lower left
                // cell.
                renderer.BeginDraw(graphics, bitmap.Size, new RectangleF(0, 0, 2, 2));
                render(renderer);
                // EndDraw has to run while the graphics and the renderer are still alive, before
                // the using blocks dispose them.
                renderer.EndDraw();
            }
            return bitmap;
        }

        [Fact]
        public void LinesAreClippedToTheRectangleOrRejected()
        {
            float x0 = -5, y0 = 5, x1 = 15, y1 = 5;
            // The horizontal line at y = 5 runs from x = -5 to 15. Clipping it to the 10 by 10
            // rectangle moves its ends to x = 0 and x = 10 and leaves y unchanged.
            Assert.True(LineRectangleClipHelper.CohenSutherlandLineClip(ref x0, ref y0, ref x1, ref y1, new RectangleF(0, 0, 10, 10)));
            Assert.Equal(new[] { 0f, 5f, 10f, 5f }, new[] { x0, y0, x1, y1 });

            float a0 = -5, b0 = -5, a1 = -1, b1 = 20;
            // Both ends have x below 0, so the whole segment lies left of the rectangle and is
            // rejected outright.
            Assert.False(LineRectangleClipHelper.CohenSutherlandLineClip(ref a0, ref b0, ref a1, ref b1, new RectangleF(0, 0, 10, 10)));
        }

        [Fact]
        public void QuadTreeGivesTheItemsInARectangle()
        {
            // Box i sits at column i % 10 and row i / 10, so box 32 has its lower left corner at
            // (2, 3).
            var boxes = Enumerable.Range(0, 100).Select(i => new RectangleF(i % 10, i / 10, 0.5f, 0.5f)).ToList();
            var tree = FuzzyQuadTree.Create(new RectangleF(0, 0, 10, 10), boxes, b => b, 1, false);

            // The view spans x from 2 to 4.9 and y from 3 to 3.9, so it touches only row 3,
            // columns 2 to 4.
            var view = new RectangleF(2, 3, 2.9f, 0.9f);
            var found = tree.GetIndices(ref view).ToList();
            // The found set must contain 32, 33 and 34. It may return more, but not the far
            // corners 0 and 99.
            Assert.Subset(new HashSet<int>(found), new HashSet<int> { 32, 33, 34 });
            Assert.DoesNotContain(99, found);
            Assert.DoesNotContain(0, found);
        }

        [Fact]
        public void GridIsCulledToTheViewWithItsValues()
        {
            var coverage = new RegularGridCoverage(10, 10, 1, 1);
            var values = Enumerable.Range(0, 100).Select(i => (double)i).ToList();
            // A zoom of 4.8 around a centre of 2.5 on a square map spans about 0.1 to 4.9 on both
            // axes. That leaves cells 0 to 4 along each axis visible.
            var layer = new VectorLayer { DataSource = new FeatureCollection(new List<IFeature> { new PointValue { X = 0, Y = 0 }, new PointValue { X = 10, Y = 10 } }, typeof(PointValue)), Map = new Map(new Size(100, 100)) { Center = new Coordinate(2.5, 2.5), Zoom = 4.8 } };
            IList<double> reduced = values;

            // The reduced list is replaced through ref with the values of the kept cells only.
            var grid = new RenderableGridSimplifier(c => c).GetQuadTreeOptimizedGrid(layer, new RegularRenderableGrid(coverage), GridElementType.Cells, 1, true, ref reduced);

            // 5 by 5 visible cells give 25. Value 22, at row 2 and column 2, is inside the view;
            // 55 is outside it.
            Assert.Equal(25, grid.NumCells);
            Assert.Equal(25, reduced.Distinct().Count());
            Assert.Contains(22.0, reduced);
            Assert.DoesNotContain(55.0, reduced);
        }

        public static IEnumerable<object[]> Renderers()
        {
            // renderer, values, pixel, expected colour (cell (0, 0) is at the lower left)
            yield return new object[] { new GridCellFlatCoverageRenderer(), false, new Point(10, 30), Color.Red };
            yield return new object[] { new GridCellFlatCoverageRenderer(), false, new Point(30, 10), Color.Blue };
            yield return new object[] { new GridCellPointCoverageRenderer(), false, new Point(30, 10), Color.Blue };
            // Pixel (20, 20) is world (1, 1), where all four cells meet. The smooth renderer is
            // expected to blend there to the midpoint colour for 1.5.
            yield return new object[] { new GridCellSmoothCoverageRenderer(), false, new Point(20, 20), Color.FromArgb(127, 0, 128) };
            yield return new object[] { new GridVertexRenderer { RenderModeVertex = RenderModeVertex.Point }.CoverageRenderer, true, new Point(20, 20), Color.FromArgb(127, 0, 128) };
            yield return new object[] { new GridVertexRenderer { RenderModeVertex = RenderModeVertex.Line }.CoverageRenderer, true, new Point(20, 20), Color.FromArgb(127, 0, 128) };
            yield return new object[] { new GridVertexRenderer { RenderModeVertex = RenderModeVertex.FillSmooth }.CoverageRenderer, true, new Point(20, 20), Color.FromArgb(127, 0, 128) };
        }

        [Theory]
        [MemberData(nameof(Renderers))]
        public void RenderersDrawTheThemeColours(IGridCoverageRenderer coverageRenderer, bool onVertices, Point pixel, Color expected)
        {
            // Vertex values rise from 0 at (0, 0) to 3 at (2, 2); the middle vertex has 1.5.
            var values = onVertices ? new[] { 0, 0.5, 1, 1, 1.5, 2, 2, 2.5, 3 } : new[] { 0.0, 1, 2, 3 };
            // With vertex values, the nine entries run row by row over a 3 by 3 lattice. They rise
            // by 0.5 along x and by 1 along y.
            var bitmap = Draw(r => coverageRenderer.Render(r, new RegularRenderableGrid(Coverage()), c => c, Theme(), values, new VectorStyle()));

            var color = bitmap.GetPixel(pixel.X, pixel.Y);
            // Anti-aliasing and colour rounding can shift a channel slightly, so red and blue may
            // each be off by up to 3. The pixel must still be fully opaque.
            Assert.True(Math.Abs(color.R - expected.R) <= 3 && Math.Abs(color.B - expected.B) <= 3 && color.A == 255, color.ToString());
        }

        [Fact]
        public void SmoothFillPaintsOnlyInsideThePolygon()
        {
            var triangle = new[] { new PointF(0, 0), new PointF(2, 0), new PointF(0, 2) };
            // The triangle covers the half of the world where x + y is at most 2.
            var bitmap = Draw(r => r.FillPolygon(triangle, new[] { Color.Red, Color.Red, Color.Red }));

            // Pixel (6, 34) is world (0.3, 0.3), inside the triangle. Pixel (34, 6) is world (1.7,
            // 1.7), whose sum 3.4 lies outside it.
            Assert.Equal(255, bitmap.GetPixel(6, 34).A);
            Assert.Equal(0, bitmap.GetPixel(34, 6).A);
        }

        [Fact]
        public void EdgesAndLabelsAreDrawn()
        {
            var edges = Draw(r => new GridEdgeRenderer(Color.Black).Render(r, new RegularRenderableGrid(Coverage()), c => c));
            // Pixel (20, 5) is world (1, 1.75), on the vertical line x = 1. Pixel (10, 10) is
            // world (0.5, 1.5), inside a cell and away from any edge.
            Assert.Equal(255, edges.GetPixel(20, 5).A);
            Assert.Equal(0, edges.GetPixel(10, 10).A);
            var column = Draw(r => new GridEdgeRenderer(Color.Black).Render(r, new RegularRenderableGrid(new RegularGridCoverage(1, 2, 1, 1)), c => c));
            Assert.Equal(255, column.GetPixel(20, 5).A);

            var labels = Draw(r => new GridLabelCoverageRenderer(GridElementType.Cells, false)
                .Render(r, new RegularRenderableGrid(Coverage()), c => c, Theme(), new[] { 0.0, 1, 2, 3 }, null));
            // The scanned block, x 0 to 19 and y 20 to 39, is the lower left quarter of the image,
            // which is cell (0, 0). Any non-transparent pixel there counts as a drawn label.
            Assert.Contains(Enumerable.Range(0, 20).SelectMany(x => Enumerable.Range(20, 20).Select(y => labels.GetPixel(x, y))), p => p.A > 0);
        }
    }
}
