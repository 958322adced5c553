using System;
using System.Drawing;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Grids;
using SharpMap.Api;

namespace SharpMap.Layers
{
    /// <summary>
    /// Draws vectors at points of an unstructured grid: the coverage's first two components are the
    /// x and y parts, drawn from each point, coloured by length through the theme.
    /// </summary>
    public abstract class UnstructuredGridVectorCoverageLayerBase : UnstructuredGridCoverageBaseLayer
    {
        /// <summary>World units a vector of length 1 is drawn.</summary>
        public double VectorScale { get; set; } = 1;

        protected abstract int GetPointCount(UnstructuredGrid grid);

        protected abstract Coordinate GetPoint(UnstructuredGrid grid, int i);

        protected override Type GetGeometryType()
        {
            return typeof(IPoint);
        }

        protected override void OnRenderCore(Graphics g, ITheme theme)
        {
            var grid = GetGrid();
            var u = GetCurrentValues(0);
            var v = GetCurrentValues(1);
            for (var i = 0; i < GetPointCount(grid) && i < u.Count && i < v.Count; i++)
            {
                var from = PerformProjection(GetPoint(grid, i));
                var length = Math.Sqrt(u[i] * u[i] + v[i] * v[i]);
                renderer.SetDrawColor(theme == null ? Color.Black : theme.GetFillColor(length));
                renderer.DrawLine((float)from.X, (float)from.Y, (float)(from.X + u[i] * VectorScale), (float)(from.Y + v[i] * VectorScale));
            }
        }
    }
}
