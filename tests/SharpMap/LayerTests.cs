/*
 * Renders tiny maps of 40 by 30 pixels and checks single pixels, feature picking and theme ranges
 * for the coverage, grid and point-cloud layers. Another set of tests covers spatial operation
 * sets, where each added step gets a layer showing its output. With one world unit per pixel and
 * pixel rows counted from the top, pixel (px, py) shows world point (px, 30 - py); for example,
 * pixel (5, 25) is world (5, 5).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using SharpMap;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering.Thematics;
using SharpMap.SpatialOperations;
using SharpMap.Styles;
using Xunit;
using Map = SharpMap.Map;

namespace Tests.SharpMap
{
    public class LayerTests
    {
        /// <summary>A map of 40 by 30 pixels showing the world from (0, 0) to (40, 30).</summary>
        private static Map Map(params Layer[] layers)
        {
            // In SharpMap, Zoom is the map width in world units, so 40 units across 40 pixels
            // gives one unit per pixel around the centre (20, 15).
            var map = new Map(new Size(40, 30)) { Center = new Coordinate(20, 15), Zoom = 40 };
            foreach (var layer in layers)
            {
                map.Layers.Add(layer);
            }
            return map;
        }

        /// <summary>4 by 3 cells of 10 from (0, 0), with the values 0 to 11 row by row from the bottom.</summary>
        private static RegularGridCoverage Cells()
        {
            var coverage = new RegularGridCoverage(4, 3, 10, 10);
            coverage.SetValues(Enumerable.Range(0, 12).Select(i => (double)i));
            return coverage;
        }

        /// <summary>A step of a set whose mask covers the map's world, from (0, 0) to (40, 30).</summary>
        private static SetValueOperation Step(string name, PointwiseOperationType type, double value)
        {
            var operation = new SetValueOperation { Name = name, OperationType = type, Value = value };
            // Only points under the mask features are changed; this rectangle covers every test
            // point.
            operation.SetInputData(SpatialOperation.MaskInputName, new FeatureCollection(new List<IFeature>
            {
                new Feature { Geometry = GeometryFactory.Default.ToGeometry(new Envelope(0, 40, 0, 30)) }
            }, typeof(Feature)));
            return operation;
        }

        private static bool Near(Color color, Color expected)
        {
            // Requires an opaque pixel with each channel within 10 of the expected colour, which
            // allows for gradient blending.
            return color.A == 255 && Math.Abs(color.R - expected.R) < 10 && Math.Abs(color.G - expected.G) < 10 && Math.Abs(color.B - expected.B) < 10;
        }

        private static Bitmap Render(Map map)
        {
            // The cast gives access to GetPixel.
            return (Bitmap)map.Render();
        }

        [Fact]
        public void CellCoverageLayerColoursTheCellsAndPicksOne()
        {
            // With RenderAsynchronous false, Render draws at once.
            var layer = new CurvilinearCellCoverageLayer { Coverage = Cells(), RenderAsynchronous = false };
            var image = Render(Map(layer));

            // Pixel (5, 25) lies in the bottom-left cell (value 0, drawn red) and pixel (35, 5) in
            // the top-right cell (value 11, drawn blue), so the default theme runs from red at the
            // minimum to blue at the maximum.
            Assert.True(Near(image.GetPixel(5, 25), Color.Red), image.GetPixel(5, 25).ToString());
            Assert.True(Near(image.GetPixel(35, 5), Color.Blue), image.GetPixel(35, 5).ToString());
            // World (17, 23) lies in column 1 and row 2, whose centre is (15, 25).
            var cell = (RegularGridCoverageCell)layer.GetFeatures(GeometryFactory.Default.CreatePoint(new Coordinate(17, 23))).Single();
            Assert.Equal(new[] { 15, 25.0 }, new[] { cell.X, cell.Y });

            var column = new RegularGridCoverage(1, 3, 10, 10);
            column.SetValues(new[] { 0, 5, 11.0 });
            var columnImage = Render(Map(new CurvilinearCellCoverageLayer { Coverage = column, RenderAsynchronous = false }));
            Assert.True(Near(columnImage.GetPixel(5, 25), Color.Red), columnImage.GetPixel(5, 25).ToString());
            // World x 15 lies outside this single column, which spans 0 to 10, so the pixel stays
            // transparent.
            Assert.Equal(0, columnImage.GetPixel(15, 25).A);
        }

        [Fact]
        public void BackgroundRenderingCompletesAndMissingValuesStayTransparent()
        {
            var coverage = Cells();
            // The first cell, at the bottom left, holds -999 and must stay transparent; the others
            // keep 1 to 11.
            coverage.SetValues(new[] { -999.0 }.Concat(Enumerable.Range(1, 11).Select(i => (double)i)));
            var layer = new CurvilinearCellCoverageLayer { Coverage = coverage };
            var map = Map(layer);

            // Here rendering is left asynchronous. The first Render starts the work, the loop
            // waits up to 100 × 50 ms = 5 s, and the second Render picks up the finished image.
            Render(map);
            for (var i = 0; i < 100 && !layer.AsynchronousRenderingComplete; i++)
            {
                Thread.Sleep(50);
            }
            var image = Render(map);

            Assert.True(layer.AsynchronousRenderingComplete);
            Assert.Equal(0, image.GetPixel(5, 25).A);
            Assert.True(Near(image.GetPixel(35, 5), Color.Blue), image.GetPixel(35, 5).ToString());
        }

        [Fact]
        public void ThemeRangeFollowsTheData()
        {
            var coverage = Cells();
            var layer = new CurvilinearCellCoverageLayer { Coverage = coverage, RenderAsynchronous = false };
            var map = Map(layer);
            Render(map);

            // New values of 100 to 111 must widen the theme on the next render, with the lowest
            // value drawn red again.
            coverage.SetValues(Enumerable.Range(0, 12).Select(i => 100.0 + i));
            var image = Render(map);
            Assert.Equal(new[] { 100, 111.0 }, new[] { ((GradientTheme)layer.Theme).Min, ((GradientTheme)layer.Theme).Max });
            Assert.True(Near(image.GetPixel(5, 25), Color.Red), image.GetPixel(5, 25).ToString());
        }

        [Fact]
        public void VertexCoverageAndGridLinesAreDrawn()
        {
            // 3 by 3 points 10 apart from (10, 5), with value i + j
            var x = Enumerable.Range(0, 9).Select(k => 10.0 + 10 * (k / 3)).ToArray();
            // k / 3 picks the column for x and k % 3 the row for y, so point k gets the value
            // column + row.
            var y = Enumerable.Range(0, 9).Select(k => 5.0 + 10 * (k % 3)).ToArray();
            var curvilinear = new DiscreteGridPointCoverage(3, 3, x, y);
            curvilinear.SetValues(Enumerable.Range(0, 9).Select(k => (double)(k / 3 + k % 3)));

            var vertices = Render(Map(new CurvilinearVertexCoverageLayer { Coverage = curvilinear, RenderAsynchronous = false }));
            // The point at (10, 5) has value 0 and is drawn red; the point at (30, 25) has value 4
            // and is drawn blue.
            Assert.True(Near(vertices.GetPixel(10, 25), Color.Red), vertices.GetPixel(10, 25).ToString());
            Assert.True(Near(vertices.GetPixel(30, 5), Color.Blue), vertices.GetPixel(30, 5).ToString());

            var lines = Render(Map(new CurvilinearGridLayer { CurviLinearGrid = curvilinear, RenderAsynchronous = false }));
            // World (15, 5) lies on the bottom grid line, and world (15, 10) lies between lines.
            Assert.True(lines.GetPixel(15, 25).A > 0);
            Assert.Equal(0, lines.GetPixel(15, 20).A);

            // The vertex layer also accepts a regular grid: world (35, 25) is the top-right cell
            // centre, value 11, drawn blue.
            var onRegularGrid = Render(Map(new CurvilinearVertexCoverageLayer { Coverage = Cells(), RenderAsynchronous = false }));
            Assert.True(Near(onRegularGrid.GetPixel(35, 5), Color.Blue), onRegularGrid.GetPixel(35, 5).ToString());
        }

        [Fact]
        public void UnstructuredGridIsDrawnAndPickedBySelectionType()
        {
            var grid = new UnstructuredGrid { Vertices = { new Coordinate(10, 5), new Coordinate(30, 5), new Coordinate(30, 25), new Coordinate(10, 25) } };
            grid.Cells.Add(new Cell(new[] { 0, 1, 2, 3 }, grid.Vertices));
            foreach (var edge in new[] { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 0 } })
            {
                grid.Edges.Add(new Edge(edge[0], edge[1]));
            }
            var layer = new UnstructuredGridLayer { Grid = grid, RenderAsynchronous = false };
            var image = Render(Map(layer));
            // World (20, 5) lies on the bottom edge.
            Assert.True(Near(image.GetPixel(20, 25), Color.Goldenrod), image.GetPixel(20, 25).ToString());

            Func<double, double, UnstructuredGridFeature> pick = (px, py) =>
                (UnstructuredGridFeature)layer.GetFeatures(GeometryFactory.Default.CreatePoint(new Coordinate(px, py))).Single();
            // By default picking gives the nearest kind of feature: near the corner (10, 5) a
            // vertex, on the bottom edge an edge, and in the middle the cell. With the Cells
            // selection type, the point near the corner gives the cell instead.
            Assert.Equal(UnstructuredGridFeatureType.Vertex, pick(11, 6).Type);
            Assert.Equal(UnstructuredGridFeatureType.Edge, pick(20, 6).Type);
            Assert.Equal(UnstructuredGridFeatureType.Cell, pick(20, 15).Type);
            layer.UnstructuredGridSelectionType = UnstructuredGridSelectionType.Cells;
            Assert.Equal(UnstructuredGridFeatureType.Cell, pick(11, 6).Type);

            var optimized = new UnstructuredGridLayer { Grid = grid, OptimizeRendering = true, RenderAsynchronous = false };
            var map = Map(optimized);
            Render(map);
            var diagonal = new UnstructuredGrid { Vertices = { new Coordinate(10, 5), new Coordinate(30, 5), new Coordinate(30, 25), new Coordinate(10, 25) } };
            foreach (var edge in new[] { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 0 }, new[] { 0, 2 } })
            {
                diagonal.Edges.Add(new Edge(edge[0], edge[1]));
            }
            // The replacement grid has no cells, so only its diagonal edge from (10, 5) to (30,
            // 25) can colour world (20, 15). Setting Grid and then OptimizeRendering again must
            // make the next render use the new grid.
            optimized.Grid = diagonal;
            optimized.OptimizeRendering = true;
            Assert.True(Render(map).GetPixel(20, 15).A > 0);

            var values = new UnstructuredGridVertexCoverage(grid);
            values.SetValues(new[] { 0, 1, 2, 3.0 });
            var valuesImage = Render(Map(new UnstructuredGridVertexCoverageLayer { Coverage = values, RenderAsynchronous = false }));
            // The centre of the cell, away from every vertex, is coloured too.
            Assert.True(valuesImage.GetPixel(20, 15).A > 0);
        }

        [Fact]
        public void PointCloudIsDrawnWithItsExtentAndRangeFromTheData()
        {
            var samples = new PointCloudFeatureProvider();
            samples.Features.Add(new PointValue { X = 10, Y = 5, Value = 2 });
            samples.Features.Add(new PointValue { X = 30, Y = 25, Value = 6 });
            var layer = new PointCloudLayer { DataSource = samples, RenderAsynchronous = false };
            // The minimum, maximum and envelope come from the features: values 2 and 6 at the
            // corners (10, 5) and (30, 25).
            Assert.Equal(new[] { 2, 6.0 }, new[] { layer.MinDataValue, layer.MaxDataValue });
            Assert.Equal(new Envelope(10, 30, 5, 25), layer.Envelope);

            // The theme runs over "value" from 2 to 6, so the point with 2 at pixel (10, 25) is
            // drawn red and the one with 6 at pixel (30, 5) is drawn blue.
            layer.Theme = ThemeFactory.CreateGradientTheme("value", new VectorStyle(), ColorBlend.Rainbow5, 2, 6, 1, 1, false, true, 12);
            var image = Render(Map(layer));
            Assert.True(Near(image.GetPixel(10, 25), Color.Red), image.GetPixel(10, 25).ToString());
            Assert.True(Near(image.GetPixel(30, 5), Color.Blue), image.GetPixel(30, 5).ToString());

            var other = new PointCloudFeatureProvider();
            other.Features.Add(new PointValue { X = 0, Y = 0, Value = 9 });
            layer.DataSource = other;
            // Switching the data source recomputes the range and envelope; a single point gives
            // min = max = 9 and an extent of zero size.
            Assert.Equal(new[] { 9, 9.0 }, new[] { layer.MinDataValue, layer.MaxDataValue });
            Assert.Equal(new Envelope(0, 0, 0, 0), layer.Envelope);

            layer.DataSource = new FeatureCollection();
            other.PointCloud = new PointCloud();
            layer.DataSource = null;
            // With no data source the map still renders, and it stays transparent.
            Assert.Equal(0, Render(Map(layer)).GetPixel(0, 29).A);
        }

        [Fact]
        public void OperationSetLayerShowsTheOutputOfTheLastStep()
        {
            var x = Enumerable.Range(0, 4).Select(k => 10.0 + 10 * (k / 2)).ToArray();
            var y = Enumerable.Range(0, 4).Select(k => 5.0 + 10 * (k % 2)).ToArray();
            var points = new DiscreteGridPointCoverage(2, 2, x, y);
            // The four points lie at (10, 5), (10, 15), (20, 5) and (20, 15) and hold the values 1
            // to 4.
            points.SetValues(new[] { 1, 2, 3, 4.0 });
            var pointsLayer = new CurvilinearVertexCoverageLayer { Coverage = points, DataSource = new CoverageFeatureProvider { Coverage = points } };
            var setLayer = new SpatialOperationSetLayer("set", pointsLayer);
            var add = Step("add", PointwiseOperationType.Add, 10);

            // Adding a step creates its SpatialOperationLayer at once. That layer's last sublayer
            // shows the output, and the input layer is hidden.
            setLayer.SpatialOperationSet.AddOperation(add);

            var operationLayer = setLayer.Layers.OfType<SpatialOperationLayer>().Single();
            Assert.True(operationLayer.Visible);
            Assert.True(operationLayer.Layers.Last().Visible);
            Assert.False(pointsLayer.Visible);
            Assert.Equal(new[] { 11, 12, 13, 14.0 }, ((CurvilinearVertexCoverageLayer)operationLayer.Layers.Last()).Coverage.GetValues<double>());

            add.Value = 20;
            // Execute reruns the step with Value 20, and the same output layer then shows 21 to
            // 24.
            setLayer.SpatialOperationSet.Execute();
            Assert.Equal(new[] { 21, 22, 23, 24.0 }, ((CurvilinearVertexCoverageLayer)operationLayer.Layers.Last()).Coverage.GetValues<double>());
        }

        [Fact]
        public void StepInsertedIntoASetShownOnTheMapGetsItsLayersAndValues()
        {
            var points = new DiscreteGridPointCoverage(2, 2, new[] { 10, 10, 20, 20.0 }, new[] { 5, 15, 5, 15.0 });
            points.SetValues(new[] { 1, 2, 3, 4.0 });
            var setLayer = new SpatialOperationSetLayer("set", new CurvilinearVertexCoverageLayer { Coverage = points, DataSource = new CoverageFeatureProvider { Coverage = points } });
            var add = Step("add", PointwiseOperationType.Add, 10);
            setLayer.SpatialOperationSet.AddOperation(add);
            setLayer.SpatialOperationSet.AddOperation(Step("mul", PointwiseOperationType.Multiply, 2));
            // After the add step and the multiply step, the values become (v + 10) × 2.
            setLayer.SpatialOperationSet.Execute();

            var sub = Step("sub", PointwiseOperationType.Subtract, 1);
            // Passing add as the second argument inserts the new step right after add, and
            // AddOperation returns the step itself.
            Assert.Same(sub, setLayer.SpatialOperationSet.AddOperation(sub, add));

            Assert.Equal(new[] { "add", "sub", "mul" }, setLayer.SpatialOperationSet.Operations.Select(o => o.Name));
            // The first layer of the set is its input layer; after it comes one layer per step,
            // named after the step and in step order.
            Assert.Equal(new[] { "add", "sub", "mul" }, setLayer.Layers.Skip(1).Select(l => l.Name));
            var subLayer = setLayer.Layers.OfType<SpatialOperationLayer>().Single(l => l.Operation == sub);
            // The inserted step reads add's output (11 to 14) and subtracts 1, giving 10 to 13.
            Assert.Equal(new[] { 10, 11, 12, 13.0 }, ((CurvilinearVertexCoverageLayer)subLayer.Layers.Last()).Coverage.GetValues<double>());
        }
    }
}
