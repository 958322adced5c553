/*
 * Builds a 400 by 300 map from several layers: a regular grid, a curvilinear grid, an operation
 * set over that grid, an unstructured grid with vertex values and a themed point cloud. It renders
 * the map to map.png and prints its size, layer count and extent. It then picks one regular-grid
 * cell at a world point and reads two values of the operation set's output coverage. The helper
 * methods build the curvilinear and unstructured grids and the vertex values from fixed numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using SharpMap;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using SharpMap.SpatialOperations;

namespace Examples
{
    /// <summary>
    /// A map over a regular grid, a curvilinear grid, an unstructured grid and a point cloud, with an
    /// operation set that interpolates the points onto the curvilinear grid and smooths the result.
    /// </summary>
    public static class MapExample
    {
        public static void Run()
        {
            var regular = new RegularGridCoverage(8, 6, 10, 10) { Name = "depth" };
            // Index i is row-major, with column i % 8 and row i / 8. The value is column + row, so
            // values run from 0 to 12.
            regular.SetValues(Enumerable.Range(0, 48).Select(i => (double)(i % 8 + i / 8)));

            var curvilinear = Curvilinear(6, 5, 100, 0);
            var unstructured = Unstructured(0, 80);
            var samples = new PointCloudFeatureProvider();
            // Five samples spread around the curvilinear grid, whose points span x 100..187 and y
            // 0..82.
            foreach (var xyz in new[] { new[] { 95, -5, 1.0 }, new[] { 170, -5, 4.0 }, new[] { 95, 75, 8.0 }, new[] { 170, 75, 2.0 }, new[] { 130, 35, 6.0 } })
            {
                samples.Features.Add(new PointValue { X = xyz[0], Y = xyz[1], Value = xyz[2] });
            }

            var operationsInput = new CurvilinearVertexCoverageLayer { Name = "operations input", Coverage = curvilinear, DataSource = new CoverageFeatureProvider { Coverage = curvilinear } };
            var setLayer = new SpatialOperationSetLayer("interpolate and smooth", operationsInput);
            var interpolate = new InterpolateOperation { Name = "interpolate", InterpolationMethod = SpatialInterpolationMethod.Triangulation };
            interpolate.SetInputData(InterpolateOperation.InputSamplesName, samples);
            var smooth = new SmoothingOperation { Name = "smooth", IterationCount = 2, InverseDistanceWeightExponent = 1 };
            // The mask envelope runs x 90..180 and y -10..80. Grid points with i = 5 and j of 2 or
            // more lie outside it, since their x is above 180.
            smooth.SetInputData(SpatialOperation.MaskInputName, new FeatureCollection(new List<IFeature>
            {
                new Feature { Geometry = GeometryFactory.Default.ToGeometry(new Envelope(90, 180, -10, 80)) }
            }, typeof(Feature)));
            // Interpolation is added before smoothing, which fixes their order in the set.
            setLayer.SpatialOperationSet.AddOperation(interpolate);
            setLayer.SpatialOperationSet.AddOperation(smooth);

            var map = new Map(new Size(400, 300));
            map.Layers.Add(new CurvilinearCellCoverageLayer { Name = "cells", Coverage = regular, RenderAsynchronous = false });
            map.Layers.Add(new CurvilinearGridLayer { Name = "grid lines", CurviLinearGrid = curvilinear, RenderAsynchronous = false });
            map.Layers.Add(setLayer);
            map.Layers.Add(new UnstructuredGridLayer { Name = "unstructured", Grid = unstructured, RenderAsynchronous = false });
            map.Layers.Add(new UnstructuredGridVertexCoverageLayer { Name = "unstructured values", Coverage = VertexValues(unstructured), RenderAsynchronous = false, Opacity = 0.6f });
            var samplesLayer = new PointCloudLayer { Name = "samples", DataSource = samples, RenderAsynchronous = false };
            // Only the attribute, style, blend, min and max reach the theme; CreateGradientTheme
            // does not use the sizes, flags or class count. The range is taken from the layer's
            // own data.
            samplesLayer.Theme = ThemeFactory.CreateGradientTheme("value", new VectorStyle(), ColorBlend.Rainbow5,
                (float)samplesLayer.MinDataValue, (float)samplesLayer.MaxDataValue, 1, 1, false, true, 12);
            map.Layers.Add(samplesLayer);
            foreach (var layer in setLayer.GetAllLayers(false).OfType<GridBaseLayer>())
            {
                layer.RenderAsynchronous = false;
            }
            // Zooming to the combined extent before rendering puts every layer in view.
            map.ZoomToExtents();
            map.Render().Save("map.png", ImageFormat.Png);
            Console.WriteLine("map.png: {0} x {1} pixels, {2} layers, extent {3}", map.Size.Width, map.Size.Height, map.Layers.Count, map.Envelope);

            // Single requires the point to hit exactly one cell of the first layer.
            var cell = (RegularGridCoverageCell)map.Layers[0].GetFeatures(GeometryFactory.Default.CreatePoint(new Coordinate(37, 22))).Single();
            // Index 2 * 8 + 3 = 19 is row 2, column 3, which holds 3 + 2 = 5.
            Console.WriteLine("Cell picked at (37, 22): centre ({0}, {1}), value {2}", cell.X, cell.Y, regular.GetValues<double>()[2 * 8 + 3]);

            var output = ((ICoverage)setLayer.SpatialOperationSet.Output.Provider.Features[0]).GetValues<double>();
            // Index k = i * 5 + j, so index 12 is point (2, 2), at x 136 and y 40, whose starting
            // value was 4.
            Console.WriteLine("Set output at point (0, 0): {0:0.###}, at point (2, 2): {1:0.###}", output[0], output[2 * 5 + 2]);
        }

        /// <summary>A skewed grid of size1 by size2 points from (x0, y0), with the value i + j.</summary>
        private static DiscreteGridPointCoverage Curvilinear(int size1, int size2, double x0, double y0)
        {
            var x = new double[size1 * size2];
            var y = new double[size1 * size2];
            for (var k = 0; k < x.Length; k++)
            {
                // k walks the points with j changing fastest. For the call with x0 100 and y0 0, k
                // = 7 gives i = 1 and j = 2, position (121, 38) and value 3.
                int i = k / size2, j = k % size2;
                // Each step in i moves 15 right and 2 up, and each step in j moves 3 right and 18
                // up, which skews the cells.
                x[k] = x0 + 15 * i + 3 * j;
                y[k] = y0 + 18 * j + 2 * i;
            }
            var coverage = new DiscreteGridPointCoverage(size1, size2, x, y) { Name = "curvilinear" };
            coverage.SetValues(Enumerable.Range(0, x.Length).Select(k => (double)(k / size2 + k % size2)));
            return coverage;
        }

        /// <summary>Two squares and a triangle above (x0, y0), with their edges and flow links.</summary>
        private static UnstructuredGrid Unstructured(double x0, double y0)
        {
            var grid = new UnstructuredGrid();
            foreach (var xy in new[] { new[] { 0, 0 }, new[] { 20, 0 }, new[] { 40, 0 }, new[] { 0, 20 }, new[] { 20, 20 }, new[] { 40, 20 }, new[] { 30, 35 } })
            {
                // With y0 at 80, the vertices sit at y 80 and 100, and the triangle tip at 115.
                grid.Vertices.Add(new Coordinate(x0 + xy[0], y0 + xy[1]));
            }
            foreach (var cell in new[] { new[] { 0, 1, 4, 3 }, new[] { 1, 2, 5, 4 }, new[] { 4, 5, 6 } })
            {
                // Cells index into the vertex list: two squares side by side, and a triangle
                // (vertices 4, 5, 6) on top of the right square.
                grid.Cells.Add(new Cell(cell, grid.Vertices));
            }
            foreach (var edge in new[] { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 0, 3 }, new[] { 1, 4 }, new[] { 2, 5 }, new[] { 3, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 6, 4 } })
            {
                grid.Edges.Add(new Edge(edge[0], edge[1]));
            }
            // Edges[3] (vertices 1 and 4) is the side shared by the two squares. Edges[6]
            // (vertices 4 and 5) is the side shared by the right square and the triangle.
            grid.FlowLinks.Add(new FlowLink(0, 1, grid.Edges[3]));
            grid.FlowLinks.Add(new FlowLink(1, 2, grid.Edges[6]));
            return grid;
        }

        private static UnstructuredGridVertexCoverage VertexValues(UnstructuredGrid grid)
        {
            var coverage = new UnstructuredGridVertexCoverage(grid);
            // Each vertex value is its x / 10: 0, 2 and 4 along each row, and 3 at the triangle
            // tip.
            coverage.SetValues(grid.Vertices.Select(v => v.X / 10));
            return coverage;
        }
    }
}
