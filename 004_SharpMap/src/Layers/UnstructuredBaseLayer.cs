using GeoAPI.Extensions.CoordinateSystems;
using NetTopologySuite.Extensions.Grids;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    /// <summary>Base of the layers that draw an unstructured grid.</summary>
    public abstract class UnstructuredBaseLayer : GridBaseLayer
    {
        protected abstract UnstructuredGrid GetGrid();

        protected override IRenderableGrid GetRenderableGrid()
        {
            var grid = GetGrid();
            return grid == null ? null : new UnstructuredRenderableGrid(grid);
        }

        /// <summary>After the grid's coordinate system changed: the transformation goes from it to the same target.</summary>
        protected void UpdateCoordinateTransformation()
        {
            var grid = GetGrid();
            if (grid != null && grid.CoordinateSystem != null && CoordinateTransformation != null)
            {
                CoordinateTransformation = SharpMap.Map.CoordinateSystemFactory.CreateTransformation(grid.CoordinateSystem, (ICoordinateSystem)CoordinateTransformation.TargetCS);
            }
        }
    }
}
