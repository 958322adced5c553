using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Api;

namespace SharpMap.Rendering.Optimize
{
    /// <summary>
    /// Chooses between drawing the coverage in its own coordinates or reprojected, and builds a
    /// list of polygons and colours to fill instead of drawing every cell of the coverage.
    /// </summary>
    internal static class RegularRenderableGridSimplifier
    {
        /// <summary>
        /// Returns a renderable grid, that is optimized for minimal drawing time;
        /// First it computes a set of raw renderable grid polygons to be drawn on screen (in world coordinates without projection)
        /// and creates a polygon grid.
        /// Second, it transforms the polygons if a math transform is provided and returns the set of transformed polygon grid and its color
        /// </summary>
        /// <param name="regularGridCoverage">
        /// coverage values
        /// </param>
        /// <param name="mathTransform">
        /// math transform
        /// </param>
        /// <param name="map">
        /// view map
        /// </param>
        /// <param name="values">
        /// filtered coverage values from reduce
        /// </param>
        /// <param name="theme">
        /// view theme
        /// </param>
        /// <returns> the optimized renderable grid </returns>
        public static IRenderableGrid GetOptimizedGrid(IRegularGridCoverage regularGridCoverage, IMathTransform mathTransform, IMap map, IList<double> values, ITheme theme)
        {
            // A null transform means the map and the coverage share a coordinate system, so the
            // faster path without any reprojection is taken.
            return mathTransform != null
                       ? GetTransformedOptimizedGrid(regularGridCoverage, mathTransform, map, values, theme)
                       : GetOptimizedGrid(regularGridCoverage, map, values, theme);
        }

        /// <summary>
        /// Returns a renderable grid, that is optimized for minimal drawing time, no coordinate transformation 
        /// is faster than without
        /// </summary>
        /// <param name="regularGridCoverage">
        /// coverage values
        /// </param>
        /// <param name="map">
        /// view map
        /// </param>
        /// <param name="values">
        /// filtered coverage values from reduce
        /// </param>
        /// <param name="theme">
        /// view theme
        /// </param>
        /// <returns> the optimized renderable grid </returns>
        private static IRenderableGrid GetOptimizedGrid(IRegularGridCoverage regularGridCoverage, IMap map, IList<double> values, ITheme theme)
        {
            // The coverage grid and the view map grid are both laid out as cartesian vertex grids,
            // so their extents and cell sizes can be compared directly in world coordinates.
            var indexedCartesianValueVerticesGrid = new IndexedCartesianValueVerticesGrid(regularGridCoverage, values, theme);
            var cartesianVerticesGrid = new CartesianVerticesGrid(map);
            // Can return null when the coverage and the view do not overlap. That null is handed
            // straight to the renderable grid constructor.
            var filteredIndexedCartesianValueVerticesGrid = IntersectWithMaxOnePointInEachCell(indexedCartesianValueVerticesGrid, cartesianVerticesGrid);

            return new OptimizedRegularGridRenderableGrid(filteredIndexedCartesianValueVerticesGrid);
        }

        /// <summary>
        /// Returns polygons of a renderable grid, that is optimized for minimal drawing time and has been transformed by some crs math function
        ///
        /// It finds out which of the following results in a better performance:
        ///
        /// Find polygons in raw grid that are to be displayed, compute their transformed positions and plot them 
        /// (by randomly generating points in the raw grid, find the renderable polygons that are to plotted, transform them ...)
        /// we call this 'render transformed'
        /// By using of foreach we tried to improve the performance, but the results are similar in magnitude order
        /// 
        /// Transform polygons that are to be displayed in raw grid by precomputing them, and cache them in a grid with higher resolution than the raw grids' resolution
        /// (by creating a grid which is precomputed in the resolution of the grid, walk through the grid and store values to be displayed)
        /// we call this 'pre transformed'
        /// </summary>
        /// <param name="regularGridCoverage">
        /// coverage values
        /// </param>
        /// <param name="mathTransform">
        /// math transform
        /// </param>
        /// <param name="viewMapTransformed">
        /// transformed map
        /// </param>
        /// <param name="values">
        /// filtered coverage values from reduce
        /// </param>
        /// <param name="theme">
        /// view theme
        /// </param>
        /// <returns> the optimized, transformed renderable grid </returns>
        private static IRenderableGrid GetTransformedOptimizedGrid(IRegularGridCoverage regularGridCoverage, IMathTransform mathTransform, IMap viewMapTransformed, IList<double> values, ITheme theme)
        {

            // An empty coverage would make the per-cell surface below a division by zero, so it is
            // rejected before that point.
            if (regularGridCoverage.SizeX <= 0 || regularGridCoverage.SizeY <= 0)
            {
                return null;
            }

            // Take 10x10 points for finding more or less the correct value for the size of the transformed surface
            double mapSurface = viewMapTransformed.PixelHeight * viewMapTransformed.PixelWidth;

            // Estimated area of one coverage cell after transformation. For example, a transformed
            // outline of 1000000 square units over a 100 by 100 grid gives 100 per cell.
            double transformedSurfaceSize = EstimateTransformedSurfaceSize(regularGridCoverage, mathTransform) / regularGridCoverage.SizeX / regularGridCoverage.SizeY;

            // The view's pixel count is compared with the transformed area of one coverage cell,
            // and that decides which side to walk through. When the view is larger, its cells are
            // visited and each one looks up its value in the coverage. Otherwise the coverage
            // cells are visited and each is transformed onto the map.
            return mapSurface > transformedSurfaceSize
                       ? GetOptimizedGridByRunningThroughViewMapCells(regularGridCoverage, mathTransform, viewMapTransformed, values, theme)
                       : GetOptimizedGridByRunningThroughRegularGridCoverageCells(regularGridCoverage, mathTransform, viewMapTransformed, values, theme);
        }

        /// <summary>
        /// Intersect indexedCartesianValueVerticesGrid with cartesianVerticesGrid and from the resulting set (which could still be
        /// too big), pick for every grid cell of cartesianVerticesGrid the first item (if there is one).
        /// </summary>
        /// <param name="indexedCartesianValueVerticesGrid">
        /// Creates an indexed cartesian value vertices grid.
        /// </param>
        /// <param name="cartesianVerticesGrid">
        /// compare grid.
        /// </param>
        /// <returns>
        /// The intersected grid.
        /// </returns>
        private static FilteredIndexedCartesianValueVerticesGrid IntersectWithMaxOnePointInEachCell(IndexedCartesianValueVerticesGrid indexedCartesianValueVerticesGrid, CartesianVerticesGrid cartesianVerticesGrid)
        {
            // get intersection of grid and compareGrid
            var bbox = new Envelope(indexedCartesianValueVerticesGrid.MinX, indexedCartesianValueVerticesGrid.MaxX, indexedCartesianValueVerticesGrid.MinY, indexedCartesianValueVerticesGrid.MaxY);
            // The map is treated as a grid with its own cell size, so both extents can be
            // intersected in the same world coordinates.
            var bbox2 = new Envelope(cartesianVerticesGrid.MinX, cartesianVerticesGrid.MaxX, cartesianVerticesGrid.MinY, cartesianVerticesGrid.MaxY);
            var intersect = bbox.Intersection(bbox2);

            // No overlap means nothing is visible, and null is returned to the caller.
            if (intersect.IsNull)
            {
                return null;
            }

            // The overlap is widened by half a coverage cell on each side, so cells whose centre
            // lies just outside the view but which still reach into it are kept.
            intersect.ExpandBy(0.5 * indexedCartesianValueVerticesGrid.CellSizeX, 0.5 * indexedCartesianValueVerticesGrid.CellSizeY);
            var subGrid = indexedCartesianValueVerticesGrid.GetSubSet(intersect);

            if (subGrid == null)
            {
                return null;
            }

            // The subset is thinned so that at most one coverage point falls in each view cell.
            return GetMaxOneGridPointInEachCompareGridCell(subGrid, cartesianVerticesGrid);
        }

        /// <summary>
        /// Find a subset subGrid in the grid that overlaps with largeGrid and
        /// take points of the subset that includes at most one point per grid cell of the largeGrid.
        /// This assures that the subset is comparable to the size of the largeGrid, which is helpful to improve the performance
        /// </summary>
        /// <param name="indexedCartesianValueVerticesGrid">
        /// indexed cartesian value vertices grid
        /// </param>
        /// <param name="compareVerticesGrid">
        /// compare vertices grid
        /// </param>
        /// <returns>
        /// filtered indexed cartesian value vertices grid
        /// </returns>
        private static FilteredIndexedCartesianValueVerticesGrid GetMaxOneGridPointInEachCompareGridCell(IndexedCartesianValueVerticesGrid indexedCartesianValueVerticesGrid, CartesianVerticesGrid compareVerticesGrid)
        {
            // When view cells are no larger than coverage cells in both directions, every coverage
            // cell is at least one view cell wide, so thinning would drop nothing.
            if (compareVerticesGrid.CellSizeX <= indexedCartesianValueVerticesGrid.CellSizeX && compareVerticesGrid.CellSizeY <= indexedCartesianValueVerticesGrid.CellSizeY)
            {
                // no filtering necessary
                return new FilteredIndexedCartesianValueVerticesGrid(indexedCartesianValueVerticesGrid);
            }

            // create list of CellIndexX to show
            var cellIndexXToShow = new List<int>();
            // Each axis is thinned on its own, so a grid that is coarse in only one direction
            // keeps all its columns or rows along that direction.
            if (compareVerticesGrid.CellSizeX <= indexedCartesianValueVerticesGrid.CellSizeX)
            {
                cellIndexXToShow.AddRange(new FilteredIndexedCartesianValueVerticesGrid(indexedCartesianValueVerticesGrid).CellIndexX);
            }
            else
            {
                double minY = indexedCartesianValueVerticesGrid.MinY;
                double maxY = indexedCartesianValueVerticesGrid.MaxY;
                double[] verticesX = compareVerticesGrid.GetVerticesX().ToArray();
                // Each pair of neighbouring view vertices bounds one view column, and one coverage
                // column is kept for every view column that contains any.
                for (int i = 1; i < verticesX.Length; i++)
                {
                    var columnEnvelope = new Envelope(verticesX[i - 1], verticesX[i], minY, maxY);
                    var indexedCartesianValueVerticesGridFilterX = indexedCartesianValueVerticesGrid.GetSubSet(columnEnvelope);
                    if (indexedCartesianValueVerticesGridFilterX != null)
                    {
                        // The offset difference is a flat row-major index, so taking it modulo
                        // CellCountX gives the column. For example, with CellCountX 50 and a
                        // difference of 153, the column is 3.
                        cellIndexXToShow.Add((indexedCartesianValueVerticesGridFilterX.CellIndexOffSet - indexedCartesianValueVerticesGrid.CellIndexOffSet) % indexedCartesianValueVerticesGrid.ValueVerticesGrid.CellCountX);
                    }
                }
            }

            // create list of CellIndexY to show
            var cellIndexYToShow = new List<int>();
            if (compareVerticesGrid.CellSizeY <= indexedCartesianValueVerticesGrid.CellSizeY)
            {
                cellIndexYToShow.AddRange(new FilteredIndexedCartesianValueVerticesGrid(indexedCartesianValueVerticesGrid).CellIndexY);
            }
            else
            {
                double minX = indexedCartesianValueVerticesGrid.MinX;
                double maxX = indexedCartesianValueVerticesGrid.MaxX;
                double[] verticesY = compareVerticesGrid.GetVerticesY().ToArray();
                // Rows are kept the same way, one coverage row for each view row that contains
                // any.
                for (int i = 1; i < verticesY.Length; i++)
                {
                    var rowEnvelope = new Envelope(minX, maxX, verticesY[i - 1], verticesY[i]);
                    var indexedCartesianValueVerticesGridFilterY = indexedCartesianValueVerticesGrid.GetSubSet(rowEnvelope);
                    if (indexedCartesianValueVerticesGridFilterY != null)
                    {
                        // Integer division by CellCountX gives the row from the same flat index.
                        // For example, 153 / 50 gives row 3.
                        cellIndexYToShow.Add((indexedCartesianValueVerticesGridFilterY.CellIndexOffSet - indexedCartesianValueVerticesGrid.CellIndexOffSet) / indexedCartesianValueVerticesGrid.ValueVerticesGrid.CellCountX);
                    }
                }
            }

            // Only cells on both a kept column and a kept row are drawn.
            return new FilteredIndexedCartesianValueVerticesGrid(indexedCartesianValueVerticesGrid, cellIndexXToShow, cellIndexYToShow);
        }

        /// <summary>
        /// Returns a renderable grid, that is optimized for minimal drawing time and transformed by some crs math function
        /// 
        /// The algorithm steps through the regularGridCoverage cells, tests if there are grid points without NoData value, transforms them,
        /// and displays the corresponding transformed grid polygons from transformed view map that is optimized for rendering
        ///
        /// 
        /// </summary>
        /// <param name="regularGridCoverage">
        /// regular grid coverage
        /// </param>
        /// <param name="mathTransform">
        /// math transform
        /// </param>
        /// <param name="viewMapTransformed">
        /// view map transformed
        /// </param>
        /// <param name="values">
        /// filtered coverage values
        /// </param>
        /// <param name="theme">
        /// view theme
        /// </param>
        /// <returns>
        /// optimized grid
        /// </returns>
        private static IRenderableGrid GetOptimizedGridByRunningThroughRegularGridCoverageCells(IRegularGridCoverage regularGridCoverage, IMathTransform mathTransform, IMap viewMapTransformed, IList<double> values, ITheme theme)
        {
            // The inverse maps the view boundary back into coverage coordinates, to find which
            // coverage cells fall inside it.
            IMathTransform mathTransformInverse = mathTransform.Inverse();
            // Cartesian grid of regular grid coverage values
            var cartesianValueVerticesGrid = new CartesianValueVerticesGrid(regularGridCoverage, values, theme);
            var cartesianVerticesGrid = new CartesianVerticesGrid(viewMapTransformed);
            
            // find centrally located grid vertex, transform it backwards and get its cell index 
            List<double[]> boundaryPoints = GetSomeEdgePoints(cartesianVerticesGrid, 100);
            // Up to 100 points are taken on each edge of the view, so a curved transformed
            // boundary is followed closely enough to select the cells inside it.
            var transformedBoundaryPoints = mathTransformInverse.TransformList(boundaryPoints);
            // The middle point is passed on together with the boundary points.
            double[] inverseMiddlePoint = mathTransformInverse.Transform(cartesianVerticesGrid.GetCenter());

            // find out which cell indices are intersected by the boundaries of the view map grid
            IEnumerable<int> intersectionCellIndices = cartesianValueVerticesGrid.GetIntersectionCellIndices(transformedBoundaryPoints, inverseMiddlePoint);

            // iterate through grid, store grid shapes to be drawn and the corresponding colors
            var gridPolygons = new List<IEnumerable<PointF>>();
            var gridColors = new List<Color>();

            // Each coverage cell gets its own polygon, because transformed cells are not
            // axis-aligned and cannot be merged the way rectangles can.
            foreach (int cellIndex in intersectionCellIndices)
            {
                double value = cartesianValueVerticesGrid.GetValue(cellIndex);
                // The theme maps no-data values to Transparent, and those cells are skipped.
                var color = theme.GetFillColor(value);

                // only treat cells that are not NoDataValues
                if (color != System.Drawing.Color.Transparent)
                {
                    List<double[]> vertices = cartesianValueVerticesGrid.GetVertices(cellIndex);
                    var verticesTransformed = mathTransform.TransformList(vertices);
                    // Coordinates are narrowed to float for System.Drawing, which loses precision
                    // at very large world coordinates.
                    gridPolygons.Add(verticesTransformed.ToPointFArray());
                    gridColors.Add(color);
                }
            }

            return new OptimizedRegularGridRenderableGrid(gridPolygons, gridColors);
        }

        /// <summary>
        /// Returns a renderable grid, that is optimized for minimal drawing time and transformed by some crs math function
        /// </summary>
        /// <param name="regularGridCoverage">
        /// regular grid coverage
        /// </param>
        /// <param name="mathTransform">
        /// math transform
        /// </param>
        /// <param name="viewMapTransformed">
        /// view map transformed
        /// </param>
        /// <param name="values">
        /// filtered coverage values
        /// </param>
        /// <param name="theme">
        /// view theme
        /// </param>
        /// <returns>
        /// optimized grid
        /// </returns>
        private static IRenderableGrid GetOptimizedGridByRunningThroughViewMapCells(IRegularGridCoverage regularGridCoverage, IMathTransform mathTransform, IMap viewMapTransformed, IList<double> values, ITheme theme)
        {
            // The inverse is used to sample the coverage value at each view cell centre.
            IMathTransform mathTransformInverse = mathTransform.Inverse();
            var cartesianValueVerticesGrid = new CartesianValueVerticesGrid(regularGridCoverage, values, theme);

            // find centrally located grid vertex, transform it and get its cell index 
            List<double[]> boundaryPoints = GetSomeEdgePoints(cartesianValueVerticesGrid, 100);
            // The outline of the coverage is transformed into map coordinates, to select the view
            // cells that it covers.
            var transformedBoundaryPoints = mathTransform.TransformList(boundaryPoints);
            double[] middlePoint = cartesianValueVerticesGrid.GetCenter();
            double[] transformedMiddlePoint = mathTransform.Transform(middlePoint);

            var transformedCartesianVerticesGrid = new CartesianVerticesGrid(viewMapTransformed);

            // find out which indices are intersected by the regular grid coverage boundaries
            IEnumerable<int> intersectionCellIndices = transformedCartesianVerticesGrid.GetIntersectionCellIndices(transformedBoundaryPoints, transformedMiddlePoint);

            // iterate through grid, store grid shapes to be drawn and the corresponding colors
            Color previousColor = Color.Transparent;
            var renderableBbox = new PointF[4];
            var targetGridPolygons = new List<IEnumerable<PointF>>();
            var targetGridColors = new List<Color>();
            // Merging only works if the indices arrive in row order, so that neighbours in one row
            // come one after another.
            foreach (int intersectionCellIndex in intersectionCellIndices)
            {
                // transform the cell center back to original coordinate system, and check the corresponding vertexIndex value
                double[] cellCenter = transformedCartesianVerticesGrid.GetCellCenter(intersectionCellIndex);
                var transformedBackCellCenter = mathTransformInverse.Transform(cellCenter);
                // A null index means the centre falls outside the coverage, so no cell is drawn
                // there.
                int? cellIndex = cartesianValueVerticesGrid.GetCellIndex(transformedBackCellCenter);
                if (cellIndex == null)
                {
                    continue;
                }

                double value = cartesianValueVerticesGrid.GetValue(cellIndex.Value);
                var color = theme.GetFillColor(value);

                // only treat cells that are not NoDataValues
                if (color != Color.Transparent)
                {
                    PointF[] renderableBboxXY = transformedCartesianVerticesGrid.GetVerticesAsPointFArray(intersectionCellIndex);

                    // try to join polygons together and reduce the number of polygons to be rendered, this improves performance significantly
                    if (color == previousColor && renderableBbox[1] == renderableBboxXY[0] && renderableBbox[2] == renderableBboxXY[3])
                    {
                        renderableBbox[1] = renderableBboxXY[1];
                        renderableBbox[2] = renderableBboxXY[2];
                    }
                    else
                    {
                        // Transparent marks that no strip has been started yet. On the first
                        // visible cell it prevents the empty starting array from being added.
                        if (previousColor != Color.Transparent)
                        {
                            targetGridPolygons.Add(renderableBbox);
                            targetGridColors.Add(previousColor);
                        }

                        // The new strip keeps the array returned for this cell, and later merges
                        // change that array in place.
                        renderableBbox = renderableBboxXY;
                        previousColor = color;
                    }
                }
            }

            // add last element
            if (previousColor != Color.Transparent)
            {
                targetGridPolygons.Add(renderableBbox);
                targetGridColors.Add(previousColor);
            }

            return new OptimizedRegularGridRenderableGrid(targetGridPolygons, targetGridColors);
        }

        /// <summary>
        /// Estimate surface size used by the transformed grid by taking 10x10 points or points on the edge and do a polygon area computation. 
        /// This estimation is not quite accurate regarding the actual size that will be used after nonlinear transformations of grid surface shapes. 
        /// </summary>
        /// <param name="regularGridCoverage">
        /// regular grid coverage
        /// </param>
        /// <param name="mathTransform">
        /// math transform
        /// </param>
        /// <returns>
        /// transformed surface size
        /// </returns>
        private static double EstimateTransformedSurfaceSize(IRegularGridCoverage regularGridCoverage, IMathTransform mathTransform)
        {
            // A 10-point-per-edge outline is enough here, because the result only picks a strategy
            // and does not need exact geometry.
            var cartesianVerticesGrid = new CartesianVerticesGrid(regularGridCoverage);
            List<double[]> boundaryPoints = GetSomeEdgePoints(cartesianVerticesGrid, 10);
            var transformedBoundaryPoints = mathTransform.TransformList(boundaryPoints);
            // Only the outline is transformed, so curvature inside the outline is ignored.
            double transformSurface = PolygonAreaSize(transformedBoundaryPoints);

            return transformSurface;
        }

        /// <summary>
        /// Compute surface size of a polygon
        /// </summary>
        /// <param name="vertices">
        /// vertices
        /// </param>
        /// <returns>
        /// polygon size
        /// </returns>
        private static double PolygonAreaSize(IList<double[]> vertices)
        {
            // Shoelace formula. The absolute value makes the result independent of the winding
            // direction. For example, the square (0,0),(2,0),(2,2),(0,2) gives 8/2 = 4. Fewer than
            // three vertices give 0.
            double surface = 0.0;
            int n = vertices.Count;

            for (int i = 0; i < n; i++)
            {
                // The modulo closes the ring by pairing the last vertex with the first.
                int j = (i + 1) % n;
                surface = surface + (vertices[i][0] * vertices[j][1]);
                surface = surface - (vertices[j][0] * vertices[i][1]);
            }
            surface = Math.Abs(surface) / 2.0;

            return surface;
        }

        /// <summary>
        /// Return a list of Edge points of the views bbox
        /// </summary>
        /// <param name="indexedCartesianValueGrid">
        /// indexed cartesian value grid
        /// </param>
        /// <param name="maximumNumberOfPointsOnEachEdge">
        /// maximum number of points on each edge
        /// </param>
        /// <returns>
        /// edge points
        /// </returns>
        private static List<double[]> GetSomeEdgePoints(CartesianVerticesGrid verticesGrid, int maximumNumberOfPointsOnEachEdge = 0)
        {
            var points = new List<double[]>();
            // The step in whole cells keeps the points on each edge at no more than about the
            // requested maximum. For example, 250 cells with a maximum of 100 gives a step of 3,
            // so 84 points. A maximum of 0 or less takes every cell.
            int stepX = maximumNumberOfPointsOnEachEdge <= 0 ? 1 : (verticesGrid.CellCountX / maximumNumberOfPointsOnEachEdge) + 1;
            int stepY = maximumNumberOfPointsOnEachEdge <= 0 ? 1 : (verticesGrid.CellCountY / maximumNumberOfPointsOnEachEdge) + 1;

            // The edges are walked counter-clockwise, bottom, right, top and left. Each loop
            // leaves out its end corner, which the next loop starts with, so no point is repeated.
            for (double x = verticesGrid.MinX; x < verticesGrid.MaxX; x += stepX * verticesGrid.CellSizeX)
            {
                points.Add(new[] { x, verticesGrid.MinY });
            }

            for (double y = verticesGrid.MinY; y < verticesGrid.MaxY; y += stepY * verticesGrid.CellSizeY)
            {
                points.Add(new[] { verticesGrid.MaxX, y });
            }

            for (double x = verticesGrid.MaxX; x > verticesGrid.MinX; x -= stepX * verticesGrid.CellSizeX)
            {
                points.Add(new[] { x, verticesGrid.MaxY });
            }

            for (double y = verticesGrid.MaxY; y > verticesGrid.MinY; y -= stepY * verticesGrid.CellSizeY)
            {
                points.Add(new[] { verticesGrid.MinX, y });
            }

            return points;
        }

        /// <summary>
        /// The to point f array.
        /// </summary>
        /// <param name="doubleArrayList">
        /// The double array list.
        /// </param>
        /// <returns>
        /// The to point f array.
        /// </returns>
        private static PointF[] ToPointFArray(this IEnumerable<double[]> doubleArrayList)
        {
            // The narrowing to float matches the float coordinates that System.Drawing uses.
            return doubleArrayList.Select(vertex => new PointF((float)vertex[0], (float)vertex[1])).ToArray();
        }
    }
}
