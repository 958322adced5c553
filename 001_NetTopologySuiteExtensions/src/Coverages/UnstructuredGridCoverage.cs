/*
 * Gives one value to each vertex, cell or flow link of an unstructured grid. The base constructor
 * adds an index argument from 0 to count - 1 and a NaN value array of that length, and each
 * subclass passes the count of its own kind of element. The subclasses differ in how a map
 * coordinate becomes an index, and each clones itself onto the same grid object. In every subclass
 * the extent is that of the grid's vertices.
 */
using System.Linq;
using DelftTools.Functions;
using DelftTools.Functions.Generic;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Grids;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>Values on the vertices, cells or flow links of an unstructured grid, one for each, by index.</summary>
    public abstract class UnstructuredGridCoverage : Coverage
    {
        protected UnstructuredGridCoverage(UnstructuredGrid grid, int count)
        {
            Grid = grid;
            // The count is fixed here; the index range does not follow later changes to the grid's
            // lists.
            Arguments.Add(new Variable<int>("index") { Values = new MultiDimensionalArray<int>(Enumerable.Range(0, count)) });
            Shape(count);
        }

        public UnstructuredGrid Grid { get; set; }

        /// <summary>The index of the vertex, cell or flow link at (or nearest to) the coordinate.</summary>
        public abstract int GetFeatureIndexAtCoordinate(Coordinate coordinate);

        protected override Envelope Extent
        {
            get
            {
                // A grid without vertices leaves this envelope null, with no extent.
                var envelope = new Envelope();
                foreach (var vertex in Grid.Vertices)
                {
                    envelope.ExpandToInclude(vertex);
                }
                return envelope;
            }
        }
    }

    public class UnstructuredGridVertexCoverage : UnstructuredGridCoverage
    {
        public UnstructuredGridVertexCoverage(UnstructuredGrid grid) : base(grid, grid.Vertices.Count)
        {
        }

        public override int GetFeatureIndexAtCoordinate(Coordinate coordinate)
        {
            // Gives -1 when the grid has no vertices.
            return Grid.IndexOfNearestVertex(coordinate);
        }

        public override object Clone()
        {
            // The clone refers to the same Grid object as the original; CopyTo copies only the
            // name, coordinate system, no-data value and values.
            return CopyTo(new UnstructuredGridVertexCoverage(Grid));
        }
    }

    public class UnstructuredGridCellCoverage : UnstructuredGridCoverage
    {
        public UnstructuredGridCellCoverage(UnstructuredGrid grid) : base(grid, grid.Cells.Count)
        {
        }

        /// <summary>The cell that holds the coordinate, else -1.</summary>
        public override int GetFeatureIndexAtCoordinate(Coordinate coordinate)
        {
            // When no cell covers the point, GetCellForCoordinate gives null and IndexOf gives -1.
            return Grid.Cells.IndexOf(Grid.GetCellForCoordinate(coordinate));
        }

        public override object Clone()
        {
            return CopyTo(new UnstructuredGridCellCoverage(Grid));
        }
    }

    public class UnstructuredGridFlowLinkCoverage : UnstructuredGridCoverage
    {
        public UnstructuredGridFlowLinkCoverage(UnstructuredGrid grid) : base(grid, grid.FlowLinks.Count)
        {
        }

        public override int GetFeatureIndexAtCoordinate(Coordinate coordinate)
        {
            // The edge list follows the order of FlowLinks, so the result is a flow link index, or
            // -1 when there are none.
            return Grid.IndexOfNearestEdge(coordinate, Grid.FlowLinks.Select(f => f.Edge).ToList());
        }

        public override object Clone()
        {
            return CopyTo(new UnstructuredGridFlowLinkCoverage(Grid));
        }
    }
}
