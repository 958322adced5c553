using System.Collections.Generic;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Grids
{
    /// <summary>A grid of vertices, edges between them and cells around them.</summary>
    public class UnstructuredGrid
    {
        public UnstructuredGrid()
        {
            Vertices = new List<Coordinate>();
        }

        public IList<Coordinate> Vertices { get; set; }
    }
}
