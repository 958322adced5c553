/*
 * Exposes an unstructured grid as a map layer: it draws the grid's edges and turns a clicked point
 * into a vertex, edge or cell feature. Setting Grid clears the cached extent and simplifier, picks
 * the rendering mode from the vertex count and subscribes to the grid's coordinate-system changes.
 * Rendering hands the edge subset chosen by GetOptimizedGrid to the replaceable gridRenderer.
 * GetFeatures first maps the query point back into grid coordinates, then tries vertex, edge and
 * cell in that order, returning at most one feature.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DelftTools.Utils;
using DelftTools.Utils.ComponentModel;
using GeoAPI.CoordinateSystems;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Feature;
using log4net;
using DelftTools.Units;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.CoordinateSystems;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Features;
using NetTopologySuite.Extensions.Grids;
using NetTopologySuite.Geometries;
using NetTopologySuite.Mathematics;
using SharpMap.Api;
using SharpMap.Rendering;
using ICoordinateSystem = GeoAPI.CoordinateSystems.ICoordinateSystem;
using Point = NetTopologySuite.Geometries.Point;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer specialized in rendering an unstructured grid onto a map
    /// </summary>
    public class UnstructuredGridLayer : UnstructuredBaseLayer
    {
        private UnstructuredGrid grid;
        /// <summary>
        /// Holds the grid colour and render size that the GridColor and RenderSize properties read
        /// and write, so replacing it through Renderer also replaces those settings.
        /// </summary>
        private IGridRenderer gridRenderer;
        
        [PropertyGrid]
        [DisplayName("Edge Count")]
        public int EdgeCount
        {
            get { return grid.Edges.Count; }
        }

        [PropertyGrid]
        [DisplayName("Vertex Count")]
        public int VertexCount
        {
            get { return grid.Vertices.Count; }
        }

        public IGridRenderer Renderer
        {
            get
            {
                return gridRenderer;
            }
            set
            {
                gridRenderer = value;
            }
        }

        [PropertyGrid]
        [DisplayName("Grid color")]
        public Color GridColor
        {
            get { return gridRenderer.GridColor; }
            set
            {
                // Setting RenderRequired makes the layer redraw with the new colour.
                gridRenderer.GridColor = value;
                RenderRequired = true;
            }
        }

        [DisplayName("Render Size")]
        [PropertyGrid]
        public int RenderSize
        {
            get { return gridRenderer.RenderSize; }
            set { gridRenderer.RenderSize = value; }
        }
        

        /// <summary>
        /// By default all three flags are set, so a click can select a vertex, an edge or a cell.
        /// </summary>
        private UnstructuredGridSelectionType unstructuredGridSelectionType = UnstructuredGridSelectionType.Verices
                                           | UnstructuredGridSelectionType.Edges
                                           | UnstructuredGridSelectionType.Cells;

        /// <summary>
        /// Static, so every layer shares these tolerances; each is multiplied by Map.PixelWidth in
        /// GetFeatures to get a distance in map units.
        /// </summary>
        public static int VertexPixelTolerance = 5;
        public static int EdgePixelTolerance = 5;

        public UnstructuredGridLayer()
        {
            Name = "Unstructured Grid";
            ShowInLegend = false;
            gridRenderer = new GridEdgeRenderer(Color.Goldenrod);
        }

        protected override UnstructuredGrid GetGrid()
        {
            return grid;
        }

        public virtual UnstructuredGrid Grid
        {
            get { return grid; }
            set
            {
                // Detaching from the old grid keeps its coordinate-system changes from updating
                // this layer after it has been replaced.
                if (grid != null)
                {
                    grid.CoordinateSystemChanged -= Grid_CoordinateSystemChanged;
                }

                grid = value;
                // Cleared so the extent and the quad tree are recomputed for the new grid.
                envelope = null;
                GridSimplifier = null;

                if (grid != null)
                {
                    // The threshold is strict: 20000 vertices leave optimization off and 20001
                    // turn it on.
                    OptimizeRendering = grid.Vertices.Count > 20000;
                    grid.CoordinateSystemChanged += Grid_CoordinateSystemChanged;
                }
            }
        }

        private void Grid_CoordinateSystemChanged(ICoordinateSystem coordinateSystem)
        {
            UpdateCoordinateTransformation();
        }

        public override object Clone()
        {
            var clone = (UnstructuredGridLayer)base.Clone();
            // Assigning through the setter rather than the field gives the clone its own event
            // subscription and optimization flag, while both layers refer to the same grid object.
            clone.Grid = Grid;
            return clone;
        }

        protected override void OnRenderCore(Graphics g, ITheme theme) 
        {
            var renderableGrid = GetRenderableGrid();

            // Only the edge elements are requested for drawing.
            var optimized = GetOptimizedGrid(renderableGrid, GridElementType.Edges, -1);
            gridRenderer.Render(renderer, optimized, PerformProjection);
        }
        
        /// <summary>
        /// Defines the way the UnstructuredGrid's are selected
        /// </summary>
        public UnstructuredGridSelectionType UnstructuredGridSelectionType
        {
            get { return unstructuredGridSelectionType; }
            set { unstructuredGridSelectionType = value; }
        }

        public override IEnumerable<IFeature> GetFeatures(IGeometry geometry, bool useCustomRenderers = true)
        {
            // Null here means a non-point geometry, no grid, or a failed transformation, and each
            // of these yields no features.
            IPoint transformed = GetTransformedPointGeometry(geometry);

            if (transformed == null || grid == null || grid.IsEmpty)
            {
                return Enumerable.Empty<IFeature>();
            }

            var coordinate = transformed.Coordinate;
            var cell = grid.GetCellForCoordinate(coordinate);

            // Inside a cell only that cell's vertices are considered; outside every cell the
            // nearest vertex of the whole grid is used, so a vertex can still be selected beyond
            // the grid's boundary.
            var vertex = cell == null ? grid.IndexOfNearestVertex(coordinate) : grid.GetClosestCellVertexIndex(coordinate, cell);

            var vertexCoordinate = grid.Vertices[vertex];

            if (UnstructuredGridSelectionType.HasFlag(UnstructuredGridSelectionType.Verices))
            {
                // For example, with a pixel width of 0.2 map units and the default tolerance of 5,
                // a vertex within 1.0 units is selected.
                var tolerance = Map.PixelWidth * VertexPixelTolerance;

                if (vertexCoordinate.Distance(coordinate) <= tolerance)
                {
                    return new[]
                               {
                                   new UnstructuredGridFeature()
                                       {
                                           Index = vertex,
                                           Type = UnstructuredGridFeatureType.Vertex,
                                           Geometry = new Point(vertexCoordinate),
                                           UnstructuredGrid = grid
                                       }
                               };
                }
            }

            // Edges and cells are only searched within the cell that contains the point, so a
            // point outside every cell that is not near a vertex selects nothing.
            if (cell == null)
            {
                return Enumerable.Empty<IFeature>();
            }

            // closest edge
            if (UnstructuredGridSelectionType.HasFlag(UnstructuredGridSelectionType.Edges))
            {
                var edgeIndices = grid.GetCellEdgeIndices(cell).ToList();
                var edges = edgeIndices.Select(i => grid.Edges[i]).ToList();
                // The returned index refers to the local edges list, so it is mapped back through
                // edgeIndices to get the grid-wide edge index.
                int edgeIndex = grid.IndexOfNearestEdge(coordinate, edges);

                var closestEdge = grid.Edges[edgeIndices[edgeIndex]];
                var tolerance = Map.PixelWidth * EdgePixelTolerance;
                
                if (closestEdge.GetDistanceToEdge(grid, coordinate) <= tolerance)
                {
                    return new[]
                               {
                                   new UnstructuredGridFeature()
                                       {
                                           Index =  edgeIndices[edgeIndex],
                                           Type = UnstructuredGridFeatureType.Edge,
                                           Geometry = new LineString(new []{grid.Vertices[closestEdge.VertexFromIndex], grid.Vertices[closestEdge.VertexToIndex]}),
                                           UnstructuredGrid = grid
                                       }
                               }; 
                }
            }

            // A cell is chosen only when no vertex or edge lies within tolerance, and it needs no
            // distance check because the point lies inside it.
            if (UnstructuredGridSelectionType.HasFlag(UnstructuredGridSelectionType.Cells))
            {
                return new[]
                                   {
                                       new UnstructuredGridFeature()
                                           {
                                               Index = grid.Cells.IndexOf(cell),
                                               Type = UnstructuredGridFeatureType.Cell,
                                               Geometry = cell.ToPolygon(grid),
                                               UnstructuredGrid = grid
                                           }
                                   }; 
            }

            return Enumerable.Empty<IFeature>();
        }

        private IPoint GetTransformedPointGeometry(IGeometry geometry)
        {
            Point p = geometry as Point;
            if (grid == null || p == null)
            {
                return null;
            }

            // With no transformation the map and grid coordinates are the same, so the point is
            // used unchanged.
            if (CoordinateTransformation == null)
            {
                return p;
            }

            try
            {
                // CoordinateTransformation maps grid coordinates to map coordinates, so its
                // inverse brings the clicked map point back into the grid's own system.
                return SharpMap.CoordinateSystems.Transformations.GeometryTransform.TransformPoint(p, CoordinateTransformation.MathTransform.Inverse());
            }
            catch (Exception) //an arbitrary transformation error from GeoApi
            {
                return null;
            }
        }
    }
}
