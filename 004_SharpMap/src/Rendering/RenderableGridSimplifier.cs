using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Utils.Collections;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Layers;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Layers;
using SharpMap.Rendering.Optimize;
using SharpMap.Utilities;

namespace SharpMap.Rendering
{
    /// <summary>
    /// Simpliefies a given grid (for rendering):
    /// 
    /// 1) Reduce the vertices to render to those in the data quadtree in the current view
    /// 
    /// 1a) Pass along the corresponding values to show (if this was executed)
    /// 
    /// </summary>
    public class RenderableGridSimplifier
    {
        /// <summary>
        /// Maps a grid coordinate into the coordinates used for view culling. Every bounding-box
        /// helper calls it, so it must not be null when element types other than None are used.
        /// </summary>
        private readonly Func<Coordinate, Coordinate> PerformProjection;
        /// <summary>
        /// Built once and reused between calls as long as the element type stays the same, since
        /// building it costs far more than querying it.
        /// </summary>
        private FuzzyQuadTree quadTree;
        private GridElementType lastElementType;
        private int fixedElementSize;

        /// <summary>
        /// Returns a renderable grid optimized for speed of rendering. Typically, removes elements outside view map and values
        /// that are nodata
        /// </summary>
        /// <param name="layer">
        /// layer to be optimized 
        /// </param>
        /// <param name="renderableGrid">
        /// renderable grid to be optimized
        /// </param>
        /// <param name="elementType">
        /// element type
        /// </param>
        /// <param name="fixedElementSize">
        /// fixed element size
        /// </param>
        /// <param name="values">
        /// Values on grid points that are filtered during this method. Filtered are values, which are nodata values or values on grid 
        /// points which are outside the view map
        /// </param>
        /// <param name="reduceValues">
        /// reduce values
        /// </param>
        /// <returns>
        /// optimized renderable grid
        /// </returns>
        public IRenderableGrid GetQuadTreeOptimizedGrid(ILayer layer, IRenderableGrid renderableGrid, GridElementType elementType, int fixedElementSize, bool reduceValues, ref IList<double> values)
        {
            // With None there is nothing to cull, so the grid is returned as it is and the values
            // are left unchanged.
            if (elementType == GridElementType.None)
            {
                return renderableGrid;
            }

            Map = layer.Map;

            // Without a layer envelope the quad tree has no bounds, so the grid is returned
            // unreduced.
            Envelope = layer.Envelope;
            if (Envelope == null)
            {
                return renderableGrid;
            }

            // The quad tree indexes elements of one type only, so a change of type forces a
            // rebuild. A layer whose grid changes drops its simplifier, and with it the tree.
            if (quadTree != null && lastElementType != elementType)
            {
                quadTree = null; // recalculate quadtrees
            }

            lastElementType = elementType;
            this.fixedElementSize = fixedElementSize;
            switch (elementType)
            {
                case GridElementType.Vertices:
                    // Vertices become zero-size rectangles, so only those inside the view are
                    // kept.
                    IList<int> vertexArrayIndicesToRender = ReduceElementsAndValuesToRender(renderableGrid.Vertices, (i) => VertexToBoundingBox(i), reduceValues, ref values);
                    return new SimplifiedRenderableGrid(renderableGrid, null, vertexArrayIndicesToRender);
                case GridElementType.Edges:
                    // Edges and cells are indexed by position, so a range of 0 to N-1 stands in
                    // for the items, and the lambda maps each index to a box.
                    IList<int> edgeArrayIndicesToRender = ReduceElementsAndValuesToRender(Enumerable.Range(0, renderableGrid.NumEdges).ToChunkedArray(renderableGrid.NumEdges), i => EdgeToBoundingBox(renderableGrid, i), reduceValues, ref values);
                    return new SimplifiedRenderableGrid(renderableGrid, edgeArrayIndicesToRender, null);
                case GridElementType.Cells:
                    IList<int> cellArrayIndicesToRender = ReduceElementsAndValuesToRender(Enumerable.Range(0, renderableGrid.NumCells).ToChunkedArray(renderableGrid.NumCells), i => CellToBoundingBox(renderableGrid, i), reduceValues, ref values);
                    // The returned indices refer to positions in the original grid, and the
                    // simplified grid draws only those.
                    return new SimplifiedRenderableGrid(renderableGrid, null, null, cellArrayIndicesToRender);
                default:
                    throw new ArgumentOutOfRangeException("elementType");
            }
        }

        /// <summary>
        /// Gets or sets the map.
        /// </summary>
        private IMap Map { get; set; }

        /// <summary>
        /// Gets or sets the envelope.
        /// </summary>
        private Envelope Envelope { get; set; }

        /// <summary>
        /// reduce the items to those in the view map
        /// </summary>
        /// <param name="items">
        /// items to be reduced
        /// </param>
        /// <param name="itemToBoundingBox">
        /// lambda that computes the bounding box of given item
        /// </param>
        /// <typeparam name="T">
        /// grid element (e.g. vertex or cell) 
        /// </typeparam>
        /// <returns>
        /// reduced items
        /// </returns>
        private IList<int> ReduceElementsToRender<T>(IList<T> items, Func<T, RectangleF> itemToBoundingBox)
        {
            if (quadTree == null)
            {
                var bounds = new RectangleF((float)Envelope.MinX, (float)Envelope.MinY, (float)Envelope.Width, (float)Envelope.Height);
                // The bounds come from the layer envelope at build time. Later calls only update
                // the element size, so the tree keeps indexing the first items it was given.
                quadTree = FuzzyQuadTree.Create(bounds, items, itemToBoundingBox, fixedElementSize, true);
            }
            else
            {
                quadTree.sizeOfElement = fixedElementSize;
            }

            var mapEnvelope = Map.Envelope;
            var viewMapEnvelope = new RectangleF((float)mapEnvelope.MinX, (float)mapEnvelope.MinY, (float)mapEnvelope.Width, (float)mapEnvelope.Height);
            // Returns array indices of items whose boxes fall in the current map view, each once
            // (an item is kept in every leaf its box touches).
            var arrayIndicesToRender = quadTree.GetIndices(ref viewMapEnvelope).Distinct().ToList();

            return arrayIndicesToRender;
        }

        /// <summary>
        /// reduce the items to those in the view map and the corresponding values <i>pointValues</i>
        /// </summary>
        /// <param name="layer">
        /// layer .. (warning: 'using' directive makes layer name confusion)
        /// </param>
        /// <param name="items">
        /// items to be reduced
        /// </param>
        /// <param name="itemToBoundingBox">
        /// lambda that computes the bounding box of given item
        /// </param>
        /// <param name="reduceValues">
        /// reduce values
        /// </param>
        /// <param name="valuesOnItems">
        /// values on items that are reduced during this method
        /// </param>
        /// <typeparam name="T">
        /// grid element (e.g. vertex or cell) 
        /// </typeparam>
        /// <returns>
        /// reduced items
        /// </returns>
        public IList<int> ReduceElementsAndValuesToRender<T>(ILayer layer, IList<T> items, Func<T, RectangleF> itemToBoundingBox, bool reduceValues, ref IList<double> valuesOnItems)
        {
            Map = layer.Map;

            Envelope = layer.Envelope;
            if (Envelope == null)
            {
                // With no envelope the result is empty, so nothing is drawn.
                // GetQuadTreeOptimizedGrid does the opposite and keeps everything.
                return new List<int>();
            }

            return ReduceElementsAndValuesToRender(items, itemToBoundingBox, reduceValues, ref valuesOnItems);
        }

        /// <summary>
        /// reduce the items to those in the view map and the corresponding values <i>pointValues</i>
        /// </summary>
        /// <param name="items">
        /// items to be reduced
        /// </param>
        /// <param name="itemToBoundingBox">
        /// lambda that computes the bounding box of given item
        /// </param>
        /// <param name="reduceValues">
        /// reduce values
        /// </param>
        /// <param name="valuesOnItems">
        /// values on items that are reduced during this method
        /// </param>
        /// <typeparam name="T">
        /// grid element (e.g. vertex or cell) 
        /// </typeparam>
        /// <returns>
        /// reduced items
        /// </returns>
        private IList<int> ReduceElementsAndValuesToRender<T>(IList<T> items, Func<T, RectangleF> itemToBoundingBox, bool reduceValues, ref IList<double> valuesOnItems)
        {
            IList<int> arrayIndicesToRender = ReduceElementsToRender(items, itemToBoundingBox);
            if (reduceValues)
            {
                // Values must line up one to one with items, because indices from the tree are
                // used to pick values.
                if (valuesOnItems.Count != items.Count)
                {
                    throw new ArgumentException("You're doing something wrong: number of items to be reduced does not match values array; don't pass it if it's for another element type");
                }

                var reducedValues = new double[arrayIndicesToRender.Count];
                for (int i = 0; i < arrayIndicesToRender.Count; i++)
                {
                    // The values are reordered into the tree's index order, so value i belongs to
                    // the i-th element to render.
                    reducedValues[i] = valuesOnItems[arrayIndicesToRender[i]];
                }

                // The caller's list is replaced through ref, so the caller gets back values
                // aligned with the returned indices.
                valuesOnItems = reducedValues;
            }

            return arrayIndicesToRender;
        }

        /// <summary>
        /// returns the bounding box (in image coordinates)  of the edge with given index.
        /// </summary>
        /// <param name="grid">
        /// grid to obtain the coordinates of
        /// </param>
        /// <param name="edgeIndex">
        /// index of edge
        /// </param>
        /// <returns>
        /// rectangle surrounding edge
        /// </returns>
        private RectangleF EdgeToBoundingBox(IRenderableGrid grid, int edgeIndex)
        {
            int from = grid.GetVertexFromIndexForEdge(edgeIndex);
            int to = grid.GetVertexToIndexForEdge(edgeIndex);

            Coordinate start = PerformProjection(grid.Vertices[from]);
            Coordinate end = PerformProjection(grid.Vertices[to]);

            float minX = (float)Math.Min(start.X, end.X);
            float maxX = (float)Math.Max(start.X, end.X);
            float minY = (float)Math.Min(start.Y, end.Y);
            float maxY = (float)Math.Max(start.Y, end.Y);
            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// returns the bounding box (in image coordinates)  of the cell with given index.
        /// This implemenation takes just the first and third vertex as opposite corners
        /// </summary>
        /// <param name="grid">
        /// grid to obtain the coordinates of
        /// </param>
        /// <param name="cellIndex">
        /// index of the cell
        /// </param>
        /// <returns>
        /// rectangle surrounding cell
        /// </returns>
        private RectangleF CellToBoundingBox(IRenderableGrid grid, int cellIndex)
        {
            var ringAry = grid.GetVertexIndicesForCell(cellIndex);

            // Corners 0 and 2 are assumed to be opposite. For a ring that is not rectangular, the
            // box may leave out the other corners.
            Coordinate start = PerformProjection(grid.Vertices[ringAry[0]]);
            Coordinate end = PerformProjection(grid.Vertices[ringAry[2]]);

            float minX = (float)Math.Min(start.X, end.X);
            float maxX = (float)Math.Max(start.X, end.X);
            float minY = (float)Math.Min(start.Y, end.Y);
            float maxY = (float)Math.Max(start.Y, end.Y);
            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// returns the bounding box (in image coordinates)  of the grid point with given vertex
        /// </summary>
        /// <param name="vertex">
        /// grid to convert
        /// </param>
        /// <returns>
        /// rectangle surrounding the grid point
        /// </returns>
        private RectangleF VertexToBoundingBox(Coordinate vertex)
        {
            Coordinate start = PerformProjection(vertex);
            // A zero-size rectangle, so the tree tests it as a point.
            return new RectangleF((float)start.X, (float)start.Y, 0, 0);
        }

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="performProjection">
        /// projection
        /// </param>
        public RenderableGridSimplifier(Func<Coordinate, Coordinate> performProjection)
        {
            PerformProjection = performProjection;
        }

        /// <summary>
        /// The get optimized grid for regular grid coverage.
        /// </summary>
        /// <param name="layer">
        /// The layer.
        /// </param>
        /// <param name="elementType">
        /// The element type.
        /// </param>
        /// <param name="fixedElementSize">
        /// The fixed element size.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <param name="theme">
        /// The theme.
        /// </param>
        /// <returns>
        /// The optimized renderable grid.
        /// </returns>
        internal IRenderableGrid GetOptimizedGridForRegularGridCoverage(ILayer layer, GridElementType elementType, int fixedElementSize, IList<double> values, ITheme theme)
        {
            // test conditions for performing this optimization
            var coverageLayer = layer as ICoverageLayer;
            // Every one of these conditions is required by the regular-grid path. Null tells the
            // caller to fall back to the general simplifier.
            if (coverageLayer == null || coverageLayer.Envelope == null || coverageLayer.Map == null || coverageLayer.Map.Envelope == null || coverageLayer.Theme == null)
            {
                return null;
            }

            var regularGridCoverage = coverageLayer.Coverage as IRegularGridCoverage;
            // Only cells drawn at their natural size are handled. A fixedElementSize of -1 appears
            // to mean that no fixed size was set.
            if (regularGridCoverage == null || elementType != GridElementType.Cells || fixedElementSize != -1)
            {
                return null;
            }

            // The math transform can only be recovered when the projection delegate is bound to a
            // CoordinateTransformationCache. Any other delegate leads to the path without
            // reprojection, even if it projects.
            var transformationCache = PerformProjection == null ? null : PerformProjection.Target as CoordinateTransformationCache;
            var coordinateTransformation = transformationCache == null ? null : transformationCache.CoordinateTransformation;
            var mathTransform = coordinateTransformation == null ? null : coordinateTransformation.MathTransform;
            // This is the forward math transform from the coordinate transformation. It is passed
            // as the transform into map coordinates.
            return RegularRenderableGridSimplifier.GetOptimizedGrid(regularGridCoverage, mathTransform, layer.Map, values, theme);
        }
    }
}
