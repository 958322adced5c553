/*
 * Checks the spatial operations that change coverages and point samples, both as single steps and
 * chained in a set. Helpers build a 3 by 3 point grid, point clouds and rectangular masks. Run
 * feeds the main input and an optional mask into an operation and executes it, and Values reads
 * the first output feature back as a coverage. The set test relies on call order: a change
 * upstream marks later steps dirty, and inserting a step reruns the chain. The other tests trace
 * expected numbers by hand: masks select grid indices, values are combined pointwise, and sample
 * inputs are interpolated, imported or cropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using SharpMap;
using SharpMap.Api;
using SharpMap.Data.Providers;
using SharpMap.SpatialOperations;
using Xunit;

namespace Tests.SharpMap
{
    public class SpatialOperationTests
    {
        /// <summary>3 by 3 points at x, y = 0, 1, 2 (i along x, j along y) with value 3i + j.</summary>
        private static DiscreteGridPointCoverage Grid()
        {
            // Index k = 3i + j holds point (i, j). For example, k = 4 is (1, 1), k = 6 is (2, 0)
            // and k = 8 is (2, 2).
            var x = new double[9];
            var y = new double[9];
            for (var k = 0; k < 9; k++)
            {
                // Integer division gives the x index, 0 for k 0 to 2 and 1 for k 3 to 5.
                x[k] = k / 3;
                y[k] = k % 3;
            }
            var grid = new DiscreteGridPointCoverage(3, 3, x, y);
            grid.SetValues(Enumerable.Range(0, 9).Select(k => (double)k));
            return grid;
        }

        private static IFeatureProvider Coverage(ICoverage coverage)
        {
            return new CoverageFeatureProvider { Coverage = coverage };
        }

        private static IFeatureProvider Samples(params double[] xyz)
        {
            var provider = new PointCloudFeatureProvider();
            for (var i = 0; i < xyz.Length; i += 3)
            {
                // Input is read in groups of three: x, y, value.
                provider.Features.Add(new PointValue { X = xyz[i], Y = xyz[i + 1], Value = xyz[i + 2] });
            }
            return provider;
        }

        /// <summary>A mask of the rectangle from (minX, minY) to (maxX, maxY).</summary>
        private static IFeatureProvider Mask(double minX, double minY, double maxX, double maxY)
        {
            // The Envelope constructor takes both x bounds first, then both y bounds, hence minX,
            // maxX, minY, maxY.
            var polygon = GeometryFactory.Default.ToGeometry(new Envelope(minX, maxX, minY, maxY));
            return new FeatureCollection(new List<IFeature> { new Feature { Geometry = polygon } }, typeof(Feature));
        }

        private static T Run<T>(T operation, IFeatureProvider input, IFeatureProvider mask = null) where T : SpatialOperation
        {
            // The main input has to be set before Execute. The mask is left unset when the caller
            // gives none.
            operation.SetInputData(SpatialOperation.MainInputName, input);
            if (mask != null)
            {
                operation.SetInputData(SpatialOperation.MaskInputName, mask);
            }
            operation.Execute();
            return operation;
        }

        private static double[] Values(IFeatureProvider provider)
        {
            // Only the first output feature is read, and it must be a coverage.
            return ((ICoverage)provider.Features[0]).GetValues<double>().ToArray();
        }

        [Fact]
        public void SetRunsItsChainAndRerunsTheStepsAfterAChange()
        {
            var set = new SpatialOperationSet { Name = "set" };
            set.Inputs.Add(new SpatialOperationData { Name = "input", FeatureType = typeof(DiscreteGridPointCoverage), Provider = Coverage(Grid()) });
            var add = new SetValueOperation { Name = "add", OperationType = PointwiseOperationType.Add, Value = 10 };
            add.SetInputData(SpatialOperation.MaskInputName, Mask(-0.5, -0.5, 0.5, 2.5));
            var crop = new CropOperation { Name = "crop" };
            crop.SetInputData(SpatialOperation.MaskInputName, Mask(-0.5, -0.5, 1.5, 0.5));

            set.AddOperation(add);
            set.AddOperation(crop);
            // The add mask covers the column x = 0, indices 0 to 2, giving 10, 11 and 12. The crop
            // mask then keeps only (0, 0) and (1, 0), indices 0 and 3. Everything else becomes
            // -999.
            Assert.Equal(new[] { 10, -999, -999, 3, -999, -999, -999, -999, -999.0 }, Values(set.Output.Provider));

            add.Value = 20;
            // Changing a step's value marks the steps after it dirty, so the crop must rerun.
            Assert.True(crop.Dirty);
            set.Execute();
            Assert.Equal(20.0, Values(set.Output.Provider)[0]);

            var multiply = new SetValueOperation { Name = "times", OperationType = PointwiseOperationType.Multiply, Value = 2 };
            multiply.SetInputData(SpatialOperation.MaskInputName, Mask(-0.5, -0.5, 2.5, 2.5));
            // Passing add as the second argument places the new step right after it, ahead of
            // crop. The test then expects the output to be up to date without calling Execute: (0
            // + 20) * 2 = 40.
            set.AddOperation(multiply, add);
            Assert.Equal(new[] { "add", "times", "crop" }, set.Operations.Select(o => o.Name));
            Assert.Equal(40.0, Values(set.Output.Provider)[0]);

            Assert.True(set.RemoveOperation(multiply));
            set.Execute();
            Assert.Equal(20.0, Values(set.Output.Provider)[0]);

            crop.SetInputData(SpatialOperation.MaskInputName, new FeatureCollection(new List<IFeature> { new Feature() }, typeof(Feature)));
            // Once crop is removed, only add is left in the chain.
            set.RemoveOperation(crop);
            Assert.Equal(new[] { "add" }, set.Operations.Select(o => o.Name));
            set.AddOperation(multiply, add);
            // Without crop, multiply goes back after add and index 0 again gives (0 + 20) * 2 =
            // 40.
            Assert.Equal(40.0, Values(set.Output.Provider)[0]);
        }

        [Fact]
        public void PointwiseOperationsCombineTheValues()
        {
            var results = Enum.GetValues(typeof(PointwiseOperationType)).Cast<PointwiseOperationType>()
                .ToDictionary(t => t, t => ValueOperationBase.Evaluate(6, 3, -999, t));
            Assert.Equal(new[] { 3, 6, 9, 3, 18, 2, 6, 3.0 }, results.Values);
            // The existing value equals the missing value -999, so it is replaced by the operand
            // 3.
            Assert.Equal(3, ValueOperationBase.Evaluate(-999, 3, -999, PointwiseOperationType.OverwriteWhereMissing));
        }

        [Fact]
        public void ValueOperationsChangeOnlyInsideTheMask()
        {
            var set = Run(new SetValueOperation { OperationType = PointwiseOperationType.Overwrite, Value = 5 }, Coverage(Grid()), Mask(0.5, 0.5, 2.5, 2.5));
            // The mask spans 0.5 to 2.5 on both axes. It selects i and j in {1, 2}, so indices 4,
            // 5, 7 and 8 become 5.
            Assert.Equal(new[] { 0, 1, 2, 3, 5, 5, 6, 5, 5.0 }, Values(set.Output.Provider));
            var nearPoint = Run(new SetValueOperation { OperationType = PointwiseOperationType.Overwrite, Value = 5 }, Coverage(Grid()),
                new FeatureCollection(new List<IFeature> { new Feature { Geometry = new Point(2.000001, 2) } }, typeof(Feature)));
            // A point mask that lies only 0.000001 from grid point (2, 2) still selects index 8.
            Assert.Equal(5.0, Values(nearPoint.Output.Provider)[8]);
            var replaced = new SetValueOperation { OperationType = PointwiseOperationType.Overwrite, Value = 5 };
            // Inputs[1] is swapped for a new data object that uses an evented list. The operation
            // must still read its mask from that slot.
            replaced.Inputs[1] = new SpatialOperationData(replaced) { Name = SpatialOperation.MaskInputName, Provider = new FeatureCollection(new EventedList<IFeature>(Mask(1.5, 1.5, 2.5, 2.5).Features.Cast<IFeature>()), typeof(Feature)) };
            Assert.Equal(5.0, Values(Run(replaced, Coverage(Grid())).Output.Provider)[8]);

            var samples = Run(new SetValueOperation { OperationType = PointwiseOperationType.Add, Value = 1 }, Samples(0, 0, 1, 2, 2, 1), Mask(1, 1, 3, 3));
            // Only the sample at (2, 2) lies inside the mask. Its value goes from 1 to 2, while
            // the sample at (0, 0) keeps 1.
            Assert.Equal(new[] { 1, 2.0 }, samples.Output.Provider.Features.Cast<IPointValue>().Select(p => p.Value));

            var gradient = Run(new GradientOperation { Angle = 0, StartValue = 0, StopValue = 10 }, Coverage(Grid()), Mask(-1, -1, 3, 3));
            // With angle 0, the value rises along x over the mask width of 4, from -1 to 3. At x =
            // 0 it is 0.25 of the way, giving 2.5; x = 1 gives 5 and x = 2 gives 7.5.
            Assert.Equal(new[] { 2.5, 2.5, 2.5, 5, 5, 5, 7.5, 7.5, 7.5 }, Values(gradient.Output.Provider));

            var overwrite = Run(new OverwriteValueOperation { X = 1.9, Y = 0.2, Value = 42 }, Coverage(Grid()));
            // The point (1.9, 0.2) is nearest to grid point (2, 0), index 6.
            Assert.Equal(42.0, Values(overwrite.Output.Provider)[6]);
        }

        [Fact]
        public void CropKeepsAndEraseRemovesWhatIsInsideTheMask()
        {
            var crop = Run(new CropOperation(), Coverage(Grid()), Mask(-0.5, -0.5, 0.5, 0.5));
            // Cropped-away points hold -999, so filtering it out leaves just the kept values.
            Assert.Equal(new[] { 0.0 }, Values(crop.Output.Provider).Where(v => v != -999));
            var polygonAndPoint = new FeatureCollection(Mask(-0.5, -0.5, 0.5, 0.5).Features.Cast<IFeature>().Concat(new[] { new Feature { Geometry = new Point(2, 2) } }).ToList(), typeof(Feature));
            var cropBoth = Run(new CropOperation(), Coverage(Grid()), polygonAndPoint);
            // A polygon and a point in the same mask each keep their own grid point: indices 0 and
            // 8.
            Assert.Equal(new[] { 0, 8.0 }, Values(cropBoth.Output.Provider).Where(v => v != -999));

            // Samples are (0, 0) with value 1 and (2, 2) with value 1. The mask removes the first
            // one.
            var erase = Run(new EraseOperation(), Samples(0, 0, 1, 2, 2, 1), Mask(-1, -1, 1, 1));
            Assert.Equal(new[] { 1.0 }, erase.Output.Provider.Features.Cast<IPointValue>().Select(p => p.Value));
            var line = new Feature { Geometry = new LineString(new[] { new Coordinate(5, 5), new Coordinate(6, 6) }) };
            var erasePoint = Run(new EraseOperation(), new FeatureCollection(new List<IFeature> { line, new Feature { Geometry = new Point(1, 1) } }, typeof(Feature)),
                new FeatureCollection(new List<IFeature> { new Feature { Geometry = new Point(1, 1) } }, typeof(Feature)));
            // Only the point that matches the point mask is erased; the line elsewhere remains.
            Assert.IsType<LineString>(erasePoint.Output.Provider.Features.Cast<IFeature>().Single().Geometry);
        }

        [Fact]
        public void SmoothingMovesValuesTowardsTheirNeighbours()
        {
            var grid = Grid();
            grid.SetValues(new[] { 0, 0, 0, 0, 8, 0, 0, 0, 0.0 });
            var smoothing = Run(new SmoothingOperation { IterationCount = 1, InverseDistanceWeightExponent = 1 }, Coverage(grid), Mask(-1, -1, 3, 3));
            // One pass has to move the spike at index 4 off 8 while staying above the surrounding
            // 0s.
            Assert.InRange(Values(smoothing.Output.Provider)[4], 0.1, 7.9);

            var missing = Run(new SmoothingOperation { IterationCount = 1, InverseDistanceWeightExponent = 1, OperationType = SmoothingOperation.OverwriteType.WhereMissing },
                Samples(0, 0, 2, 2, 0, 2, 1, 1, double.NaN), Mask(-1, -1, 3, 3));
            // WhereMissing fills only the NaN sample. Both of its neighbours hold 2, so it becomes
            // 2, and the others stay unchanged.
            Assert.Equal(new[] { 2, 2, 2.0 }, missing.Output.Provider.Features.Cast<IPointValue>().Select(p => p.Value));
        }

        [Fact]
        public void InterpolationTriangulatesAndAveragesSamples()
        {
            // z = x + y at three corners: linear inside the triangle; (2, 2) lies outside it and keeps 8.
            var interpolate = new InterpolateOperation { InterpolationMethod = SpatialInterpolationMethod.Triangulation, OperationType = PointwiseOperationType.Overwrite };
            interpolate.SetInputData(InterpolateOperation.InputSamplesName, Samples(-1, -1, -2, 4, -1, 3, -1, 4, 3));
            Run(interpolate, Coverage(Grid()));
            // Rounding to 9 decimals absorbs floating error from the interpolation. Point (1, 2)
            // lies on the edge x + y = 3 and still gets 3.
            Assert.Equal(new[] { 0, 1, 2, 1, 2, 3, 2, 3, 8.0 }, Values(interpolate.Output.Provider).Select(v => Math.Round(v, 9)));

            var cells = new UnstructuredGrid { Vertices = { new Coordinate(0, 0), new Coordinate(1, 0), new Coordinate(2, 0), new Coordinate(0, 1), new Coordinate(1, 1), new Coordinate(2, 1) } };
            // The two cells are the unit squares from x 0 to 1 and from x 1 to 2, both with y from
            // 0 to 1.
            cells.Cells.Add(new Cell(new[] { 0, 1, 4, 3 }, cells.Vertices));
            cells.Cells.Add(new Cell(new[] { 1, 2, 5, 4 }, cells.Vertices));
            var averaging = new InterpolateOperation { InterpolationMethod = SpatialInterpolationMethod.Averaging, GridCellAveragingMethod = GridCellAveragingMethod.SimpleAveraging, MinNumSamples = 1, RelativeSearchCellSize = 1 };
            averaging.SetInputData(InterpolateOperation.InputSamplesName, Samples(0.2, 0.5, 1, 0.8, 0.5, 3, 1.5, 0.5, 10));
            Run(averaging, Coverage(new UnstructuredGridCellCoverage(cells)));
            // The first cell holds the samples 1 and 3, which average to 2. The second holds only
            // 10.
            Assert.Equal(new[] { 2, 10.0 }, Values(averaging.Output.Provider));
        }

        [Fact]
        public void AveragingOntoVerticesUsesTheCellsAroundEachVertex()
        {
            // 2 by 2 unit cells; the inner vertex (1, 1) gathers the four samples, a boundary vertex none.
            var grid = new UnstructuredGrid();
            for (var k = 0; k < 9; k++)
            {
                grid.Vertices.Add(new Coordinate(k % 3, k / 3));
            }
            foreach (var corner in new[] { 0, 1, 3, 4 })
            {
                // Each cell's vertex indices go around the unit square whose lower left vertex is
                // corner.
                grid.Cells.Add(new Cell(new[] { corner, corner + 1, corner + 4, corner + 3 }, grid.Vertices));
            }
            var averaging = new InterpolateOperation { InterpolationMethod = SpatialInterpolationMethod.Averaging, GridCellAveragingMethod = GridCellAveragingMethod.SimpleAveraging, MinNumSamples = 1, RelativeSearchCellSize = 1 };
            averaging.SetInputData(InterpolateOperation.InputSamplesName, Samples(0.7, 0.7, 1, 1.3, 0.7, 2, 0.7, 1.3, 3, 1.3, 1.3, 6));
            Run(averaging, Coverage(new UnstructuredGridVertexCoverage(grid)));

            var values = Values(averaging.Output.Provider);
            // The inner vertex averages all four samples: (1 + 2 + 3 + 6) / 4 = 3.
            Assert.Equal(3.0, values[4]);
            Assert.Equal(double.NaN, values[0]);
            Assert.Equal(double.NaN, values[1]);
        }

        [Fact]
        public void ImportedSamplesAreTransformedAndReadOnce()
        {
            // A temporary path with an .xyz extension; it is deleted in the finally block.
            var path = Path.GetTempFileName() + ".xyz";
            File.WriteAllText(path, "3 0 7\n");
            try
            {
                var import = new ImportSamplesOperation(true)
                {
                    FilePath = path,
                    SourceCoordinateSystem = Map.CoordinateSystemFactory.CreateFromEPSG(4326),
                    TargetCoordinateSystem = Map.CoordinateSystemFactory.CreateFromEPSG(32631)
                };
                // Run executes the import once, and the second Execute repeats it. The test then
                // expects the one input sample plus exactly one imported point, so the file's rows
                // are not added twice.
                Run(import, Samples(1, 1, 1));
                import.Execute();

                var points = import.Output.Provider.Features.Cast<IPointValue>().ToList();
                Assert.Equal(2, points.Count);
                // Longitude 3 and latitude 0 lie on the central meridian of UTM zone 31 north at
                // the equator. That maps to easting 500000 and northing 0.
                Assert.Equal(500000, points[1].X, 0);
                Assert.Equal(0, points[1].Y, 0);
                Assert.Equal(7, points[1].Value);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CoveragesBecomeSamplesAndSamplesFollowContours()
        {
            var copy = Run(new CopyToSamplesOperation(), Coverage(Grid()), Mask(0.5, -0.5, 1.5, 0.5));
            var sample = copy.Output.Provider.Features.Cast<IPointValue>().Single();
            // The mask covers only grid point (1, 0), index 3, whose value is 3.
            Assert.Equal(new[] { 1, 0, 3.0 }, new[] { sample.X, sample.Y, sample.Value });

            var contour = new ContourOperation(false) { DesiredSampleSpacing = 1, DefaultValue = 4 };
            contour.SetInputData(SpatialOperation.MaskInputName, new FeatureCollection(new List<IFeature>
            {
                new Feature { Geometry = new LineString(new[] { new Coordinate(0, 0), new Coordinate(3, 0) }) }
            }, typeof(Feature)));
            contour.Execute();
            // A line of length 3 with a spacing of 1 gives samples at x = 0, 1, 2 and 3. This
            // operation needs no main input, only the mask.
            Assert.Equal(new[] { 0, 1, 2, 3.0 }, contour.Output.Provider.Features.Cast<IPointValue>().Select(p => p.X));

            var spatialData = Run(new CopyToSpatialDataOperation(), Coverage(Grid()));
            Assert.Equal(Values(Coverage(Grid())), Values(spatialData.Output.Provider));
            // The output has the same values as the input but is a distinct coverage object.
            Assert.NotSame(spatialData.MainInput.Provider.Features[0], spatialData.Output.Provider.Features[0]);
        }
    }
}
