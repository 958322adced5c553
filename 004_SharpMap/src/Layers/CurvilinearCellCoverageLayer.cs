/*
 * Draws a curvilinear or regular grid coverage as flat-filled cells and answers point queries
 * against those cells. GetFeatures takes the cached renderable grid from the base layer and maps
 * the query point into the grid's coordinates. GetCellAtLocation then picks the cell whose center
 * is nearest. That cell is returned as a polygon feature only when the point actually lies inside
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Geometries;
using SharpMap.CoordinateSystems.Transformations;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    public class CurvilinearCellCoverageLayer : CurvilinearCoverageBaseLayer
    {
        protected override IGridCoverageRenderer Renderer
        {
            get
            {
                // A new renderer instance is created on every access of this property.
                return new GridCellFlatCoverageRenderer();
            }
        }

        public override IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers = true)
        {
            var grid = GetRenderableGrid();

            // Only point geometries are handled; any other geometry yields no features.
            IPoint point = geometry as Point;

            if (grid != null && point != null)
            {
                if (CoordinateTransformation != null)
                    try {
                        // The inverse transformation brings the map point into the same
                        // coordinates as the grid vertices; if building or applying it throws, the
                        // query yields nothing.
                        point = GeometryTransform.TransformPoint(point, CoordinateTransformation.MathTransform.Inverse());     
                    }
                    catch
                    {
                        yield break;
                    }
                    
                
                //find cell
                var cell = GetCellAtLocation(grid, point.Coordinate);

                if (cell != null)
                {
                    var points =
                        cell.VertexIndices.Select(i => grid.Vertices[i])
                            .ToList();

                    
                    // Repeating the first vertex closes the ring, since a LinearRing needs
                    // matching start and end points.
                    var ring = new LinearRing(points.Concat(new[] {points[0]}).ToArray());

                    // The nearest center does not guarantee containment, so the point is tested
                    // against the cell polygon; a point outside every cell yields nothing.
                    if (new Polygon(ring).Intersects(point))
                    {
                        var regularGridCoverage = Coverage as IRegularGridCoverage;
                        if (regularGridCoverage != null)
                        {
                            // When values sit at cell centers the center is used as is; otherwise
                            // X and Y are shifted back by half a cell, e.g. center X 10 with
                            // DeltaX 2 gives X 9.
                            var pointPositionZ = (regularGridCoverage).PointPosition == RegularGridPointPosition.Cell;

                            yield return
                            new RegularGridCoverageCell
                            {
                                Geometry = ring,
                                X = pointPositionZ ? cell.CellCenter.X : cell.CellCenter.X - regularGridCoverage.DeltaX / 2,
                                Y = pointPositionZ ? cell.CellCenter.Y : cell.CellCenter.Y - regularGridCoverage.DeltaY / 2,
                                RegularGridCoverage = regularGridCoverage
                            };
                        }
                        else
                        {
                            yield return new Feature {Geometry = ring};
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan comparing the coordinate with every cell center; a tie keeps the lower index
        /// because only a strictly smaller distance replaces the best. An empty grid leaves the
        /// index at -1 and returns null.
        /// </summary>
        private static CurvilinearCell GetCellAtLocation(IRenderableGrid grid, Coordinate coordinate)
        {
            var minDistance = double.MaxValue;
            var minCellIndex = -1;
            
            for (var n = 0; n < grid.NumCells; n++)
            {
                var cellCenter = grid.GetCellCenter(n);
                var distance = NetTopologySuite.Extensions.Geometries.GeometryHelper.Distance(coordinate.X, coordinate.Y, cellCenter.X, cellCenter.Y);
                if (distance < minDistance)
                {
                    minCellIndex = n;
                    minDistance = distance;
                }
            }

            if (minCellIndex == -1)
                return null;

            return new CurvilinearCell(grid.GetVertexIndicesForCell(minCellIndex).ToArray(), grid.GetCellCenter(minCellIndex));
        }
    }
}
