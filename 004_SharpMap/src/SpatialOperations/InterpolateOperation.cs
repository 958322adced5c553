/*
 * Interpolates scattered point samples onto a copy of the main input coverage and publishes that
 * copy as the output. OnExecute gathers the features of every sample input into one point cloud,
 * optionally filters them through the mask polygons and points, and passes the point values to
 * InterpolateToGrid. InterpolateToGrid derives the target locations (and, for averaging, a polygon
 * per location) from the coverage kind, then calls RemoteGeometryApi for triangulation or
 * averaging. PointwiseOperateValues merges the results into the copied values under OperationType,
 * and every parameter setter calls SetDirty after storing its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Functions.Generic;
using DelftTools.Utils.Data;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using Point = NetTopologySuite.Geometries.Point;

namespace SharpMap.SpatialOperations
{
    public class InterpolateOperation : SpatialOperation
    {
        /// <summary>
        /// Input name for the point samples; the constructor registers inputs in the order main
        /// coverage, samples, mask.
        /// </summary>
        public const string InputSamplesName = "input samples";

        private PointwiseOperationType operationType;
        private SpatialInterpolationMethod interpolationMethod;
        private GridCellAveragingMethod gridCellAveragingMethod;
        private int minPoints;
        private double relativeSearchCellSize;

        public InterpolateOperation()
        {
            Inputs.Add(new SpatialOperationData(this)
                           {
                               Name = MainInputName,
                               FeatureType = typeof (ICoverage),
                           });
            Inputs.Add(new SpatialOperationData(this)
                           {
                               Name = InputSamplesName,
                               FeatureType = typeof (IPointValue),
                           });
            Inputs.Add(new SpatialOperationData(this)
                           {
                               Name = MaskInputName,
                               FeatureType = typeof (IFeature),
                           });
            Output.FeatureType = typeof (ICoverage);

            interpolationMethod = SpatialInterpolationMethod.Triangulation;
            gridCellAveragingMethod = GridCellAveragingMethod.SimpleAveraging;
            minPoints = 1;
            relativeSearchCellSize = 1.0;
        }

        public virtual IEnumerable<ISpatialOperationData> Samples
        {
            // Every input that is neither the main input nor the mask counts as a sample source,
            // so extra inputs beyond the constructor's three are also interpolated from.
            get { return Inputs.Where(i => i != MainInput && i != Mask); }
        }

        public virtual string PointCloudName
        {
            get
            {
                // Only the first sample input is inspected, and First throws if there is none; its
                // provider may be a point cloud provider directly or wrapped in a
                // FeatureProviderProxy.
                var pcProvider = Samples.First().Provider as PointCloudFeatureProvider; // sync provider
                if (pcProvider == null)
                {
                    // try async provider
                    var p = Samples.First().Provider as FeatureProviderProxy;
                    if (p != null)
                    {
                        pcProvider = p.Source as PointCloudFeatureProvider;
                    }
                }
                // Null when neither the direct nor the proxied provider is a
                // PointCloudFeatureProvider.
                return pcProvider != null ? pcProvider.PointCloud.Name : null; 
            }
        }

        /// <summary>
        /// Each setter here and below stores the value and then calls SetDirty, even when the new
        /// value equals the old one.
        /// </summary>
        public virtual PointwiseOperationType OperationType
        {
            get { return operationType; }
            set
            {
                operationType = value;
                SetDirty();
            }
        }

        public virtual SpatialInterpolationMethod InterpolationMethod
        {
            get { return interpolationMethod; }
            set
            {
                interpolationMethod = value;
                SetDirty();
            }
        }

        public virtual GridCellAveragingMethod GridCellAveragingMethod
        {
            get { return gridCellAveragingMethod; }
            set
            {
                gridCellAveragingMethod = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Passed unchanged as the minimum sample count to the remote averaging call; triangulation
        /// does not use it.
        /// </summary>
        public virtual int MinNumSamples
        {
            get { return minPoints; }
            set
            {
                minPoints = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Passed unchanged to the remote averaging call only; triangulation ignores it.
        /// </summary>
        public virtual double RelativeSearchCellSize
        {
            get { return relativeSearchCellSize; }
            set
            {
                relativeSearchCellSize = value;
                SetDirty();
            }
        }

        protected override void OnExecute()
        {
            IFeatureProvider target = MainInput.Provider;
            // A missing or empty main input ends execution without assigning Output.Provider.
            if ((target == null) || (target.Features.Count == 0))
            {
                return;
            }

            // Only the first feature of the main input is used as the interpolation target.
            var targetCoverage = target.Features[0] as ICoverage;
            if (targetCoverage == null)
            {
                throw new ArgumentException("Invalid target");
            }

            // All later writes go to this clone, and it, not targetCoverage, becomes the output.
            var resultingCoverage = (ICoverage)targetCoverage.Clone();



            // Features from all sample inputs are cloned into one provider, so several sample
            // inputs are interpolated together as a single set.
            var sampleProvider = new PointCloudFeatureProvider();

            foreach (var sample in Samples)
            {
                foreach (object feature in sample.Provider.Features)
                {
                    var f = (IFeature)feature;
                    sampleProvider.Features.Add(f.Clone());
                }
            }

            // With no samples at all the output is the unmodified clone.
            if (sampleProvider.GetFeatureCount() == 0)
            {
                Output.Provider = new CoverageFeatureProvider { Coverage = resultingCoverage, CoordinateSystem = CoordinateSystem };
                return;
            }

            // create sample filter
            IEnumerable<IFeature> filteredSamples;
            // The mask is applied only when at least one polygon or point is defined; otherwise
            // every gathered sample is kept.
            if (Polygons.Any() || Points.Any())
            {
                var maskProvider = new FeatureProviderMask { Polygons = Polygons.ToList(), Points = Points.ToList() };
                filteredSamples = maskProvider.FilterFeatures(sampleProvider);
            }
            else
            {
                filteredSamples = sampleProvider.Features.OfType<IFeature>();
            }

            // Null when the target is not an UnstructuredGridCoverage; InterpolateToGrid reads
            // only discreteCoverage.X and Y in the discrete point case and never touches the grid
            // there.
            var grid = (targetCoverage as UnstructuredGridCoverage)?.Grid;

            // Samples that are not IPointValue are dropped here, so they never reach the
            // interpolation.
            var result = InterpolateToGrid(filteredSamples.OfType<IPointValue>().ToList(), resultingCoverage, grid);

            // NaN results take the last component's no-data value; if that value is -999,
            // PointwiseOperateValues then treats them as outside the triangulation and keeps the
            // old value.
            var noDataValue = (double)resultingCoverage.Components.Last().NoDataValue;
            for (int i = 0; i < result.Count(); i++)
            {
                if (double.IsNaN(result[i]))
                {
                    result[i] = noDataValue;
                }
            }

            // An empty result leaves the cloned values untouched.
            if (result.Length > 0)
            {
                var oldVals = resultingCoverage.GetValues<double>().ToArray();
                var newVals = PointwiseOperateValues(oldVals, result, (double)resultingCoverage.Components[0].NoDataValue);
                resultingCoverage.SetValues(newVals);
            }

            Output.Provider = new CoverageFeatureProvider { Coverage = resultingCoverage, CoordinateSystem = CoordinateSystem };
        }

        /// <summary>
        /// Requires one interpolated value per existing value, throwing on a count mismatch; each
        /// position is combined independently, e.g. old 5 with interpolated -999 gives 5, while old
        /// 5 with interpolated 7 gives Evaluate(5, 7, noData, OperationType).
        /// </summary>
        private double[] PointwiseOperateValues(double[] oldValues, double[] interpolatedValues, double noDataValue)
        {
            if (interpolatedValues.Length != oldValues.Length)
            {
                throw new ArgumentException(
                    "Interpolation failed: interpolated values count does not match original values count");
            }
            double[] newValues = new double[oldValues.Length];
            for (int i = 0; i < oldValues.Length; i++)
            {
                double interpolatedValue = interpolatedValues[i];
                // Exact comparison against the -999 sentinel, so only that precise value preserves
                // the original.
                if (interpolatedValue == TriangulateNoDataValue)
                {
                    // cell lies (partially) outside triangulated region --> no interpolation
                    newValues[i] = oldValues[i];
                }
                else
                {
                    newValues[i] = ValueOperationBase.Evaluate(oldValues[i], interpolatedValues[i], noDataValue,
                                              OperationType);
                }
            }
            return newValues;
        }

        /// <summary>
        /// Sentinel that PointwiseOperateValues reads as no interpolation at a location.
        /// </summary>
        private static double TriangulateNoDataValue { get { return -999.0; } }

        /// <summary>
        /// Returns one value per target location (flow link centre, cell centre, vertex or discrete
        /// grid point); for Averaging it also builds per-location polygons px/py with m giving how
        /// many of each row's points are meaningful.
        /// </summary>
        public virtual double[] InterpolateToGrid(IList<IPointValue> samplePoints, ICoverage targetCoverage, UnstructuredGrid grid)
        {
            // input arrays
            double[] sx = samplePoints.Select(s => s.X).ToArray();
            double[] sy = samplePoints.Select(s => s.Y).ToArray();
            double[] sv = samplePoints.Select(s => s.Value).ToArray();

            // output arrays = locations to interpolate to
            double[] ox = null;
            double[] oy = null;
            double[,] px = null;
            double[,] py = null;
            int[] m = null;

            // The coverage-type checks are independent ifs, so a later match overwrites the
            // location arrays set by an earlier one.
            if (targetCoverage is UnstructuredGridFlowLinkCoverage)
            {
                ox = grid.FlowLinks.Select(fl => fl.GetCenter(grid.Vertices).X).ToArray();
                oy = grid.FlowLinks.Select(fl => fl.GetCenter(grid.Vertices).Y).ToArray();
                if (InterpolationMethod == SpatialInterpolationMethod.Averaging)
                {
                    int flowLinkCount = grid.FlowLinks.Count;
                    // Each flow link gets a four-point polygon: from-cell centre, edge start
                    // vertex, to-cell centre, edge end vertex.
                    px = new double[flowLinkCount, 4];
                    py = new double[flowLinkCount, 4];
                    m = new int[flowLinkCount];
                    for (int i = 0; i < flowLinkCount; i++)
                    {
                        var fl = grid.FlowLinks[i];
                        // A negative cell index marks a missing neighbour (e.g. at a boundary);
                        // its slot then takes the edge centre instead of a cell centre.
                        Cell fromCell = (fl.CellFromIndex >= 0) ? grid.Cells[fl.CellFromIndex] : null;
                        Cell toCell = (fl.CellToIndex >= 0) ? grid.Cells[fl.CellToIndex] : null;
                        var v = grid.Vertices[fl.Edge.VertexFromIndex];
                        var v2 = grid.Vertices[fl.Edge.VertexToIndex];

                        px[i, 0] = (fromCell != null) ? fromCell.CenterX : fl.Edge.GetEdgeCenter(grid).X;
                        px[i, 1] = v.X;
                        px[i, 2] = (toCell != null) ? toCell.CenterX : fl.Edge.GetEdgeCenter(grid).X; // use flow link centers as dummy points
                        px[i, 3] = v2.X;

                        py[i, 0] = (fromCell != null) ? fromCell.CenterY : fl.Edge.GetEdgeCenter(grid).Y;  // use flow link centers as dummy points
                        py[i, 1] = v.Y;
                        py[i, 2] = (toCell != null) ? toCell.CenterY : fl.Edge.GetEdgeCenter(grid).Y; // use flow link centers as dummy points
                        py[i, 3] = v2.Y;

                        m[i] = 4;
                    }
                }
            }

            if (targetCoverage is UnstructuredGridCellCoverage)
            {
                ox = grid.Cells.Select(c => c.CenterX).ToArray();
                oy = grid.Cells.Select(c => c.CenterY).ToArray();
                if (InterpolationMethod == SpatialInterpolationMethod.Averaging)
                {
                    int cellCount = grid.Cells.Count;
                    // Rows are sized for at most six vertices per cell.
                    const int maxCellVertexCount = 6;
                    px = new double[cellCount, maxCellVertexCount];
                    py = new double[cellCount, maxCellVertexCount];
                    m = new int[cellCount];
                    for (int i = 0; i < cellCount; i++)
                    {
                        var c = grid.Cells[i];
                        var ni = c.VertexIndices.Length;
                        for (int j = 0; j < maxCellVertexCount; j++)
                        {
                            if (j < ni)
                            {
                                var v = grid.Vertices[c.VertexIndices[j]];
                                px[i, j] = v.X;
                                py[i, j] = v.Y;
                            }
                            else
                            {
                                // Unused slots are zero-filled; m holds the real vertex count so
                                // they are not read as polygon points.
                                px[i, j] = 0.0;
                                py[i, j] = 0.0;
                            }
                        }
                        m[i] = c.VertexIndices.Length;
                    }
                }
            }

            if (targetCoverage is UnstructuredGridVertexCoverage)
            {
                ox = grid.Vertices.Select(v => v.X).ToArray();
                oy = grid.Vertices.Select(v => v.Y).ToArray();
                if (InterpolationMethod == SpatialInterpolationMethod.Averaging)
                {
                    // Vertex averaging needs vertex-to-cell adjacency, so an empty map is rejected
                    // before any arrays are allocated.
                    if (!grid.VertexToCellIndices.Any())
                    {
                        throw new ArgumentException(
                            "Cannot gridcell-average to dual grid: no vertex-to-cell indices found in " + grid.GetType());
                    }
                    // Row width is the largest number of cells around any vertex, e.g. 6 if the
                    // busiest vertex touches six cells.
                    int maxCell = grid.VertexToCellIndices.Values.Max(l => l.Count);
                    int vertexCount = grid.Vertices.Count;
                    px = new double[vertexCount, maxCell];
                    py = new double[vertexCount, maxCell];
                    m = new int[vertexCount];
                    for (int i = 0; i < vertexCount; i++)
                    {
                        var v = grid.Vertices[i];
                        for (int j = 0; j < maxCell; j++)
                        {
                            // Slots start as the vertex's own coordinates, so slots not
                            // overwritten by cell centres collapse onto the vertex.
                            px[i, j] = v.X;
                            py[i, j] = v.Y;
                        }
                        IList<int> cellIndices;
                        if (grid.VertexToCellIndices.TryGetValue(i, out cellIndices))
                        {
                            var cells = cellIndices.Select(ci => grid.Cells[ci]).ToList();
                            for (int j = 0; j < cells.Count; j++)
                            {
                                // The vertex's polygon is built from the centres of the cells
                                // around it, in the order stored in VertexToCellIndices.
                                px[i, j] = cells[j].CenterX;
                                py[i, j] = cells[j].CenterY;
                            }
                            m[i] = cells.Count;

                        }
                        else
                        {
                            // Vertices absent from the adjacency map get an empty polygon.
                            m[i] = 0;
                        }
                    }
                }
            }

            var discreteCoverage = targetCoverage as IDiscreteGridPointCoverage;
            if (discreteCoverage != null)
            {
                // A discrete grid point coverage supplies its own X and Y values as targets; px/py
                // are left as they are, so averaging for this type throws below unless an earlier
                // branch filled them.
                ox = discreteCoverage.X.Values.ToArray();
                oy = discreteCoverage.Y.Values.ToArray();
            }

            // No branch matched, so the coverage kind has no known target locations.
            if (ox == null)
            {
                throw new NotImplementedException("Unknown spatial data type for interpolation: " + targetCoverage.GetType());
            }

            double[] interpolatedValues;
            // The remote API instance is disposed when the using block ends, after the
            // interpolation call returns.
            using (var javaApi = new RemoteGeometryApi())
            {
                switch (InterpolationMethod)
                {
                    case SpatialInterpolationMethod.Averaging:
                        if (px == null)
                        {
                            throw new NotImplementedException("Averaging interpolation not implemented for " +
                                                              targetCoverage.GetType());
                        }
                        // The averaging method enum is passed as its integer value, together with
                        // MinNumSamples and RelativeSearchCellSize.
                        interpolatedValues = javaApi.Averaging(sx, sy, sv, ox, oy, px, py, m,
                                                               (int)GridCellAveragingMethod, MinNumSamples, RelativeSearchCellSize);
                        break;
                    case SpatialInterpolationMethod.Triangulation:
                        interpolatedValues = javaApi.Triangulate(sx, sy, sv, ox, oy);
                        break;
                    // Any other interpolation method yields null.
                    default:
                        interpolatedValues = null;
                        break;
                }
            }

            return interpolatedValues;
        }
    }
}
