/*
 * Lets CurvilinearRenderableGrid read a discrete grid point coverage: the grid sizes come from
 * Size1 and Size2, and each vertex coordinate comes from the coverage's X and Y value arrays at
 * [i, j].
 */
using GeoAPI.Extensions.Coverages;

namespace SharpMap.Layers
{
    /// <summary>
    /// Adapter for discrete gid based coverage
    /// </summary>
    internal class DiscreteRenderableGridAdaptor : ICurvilinearRenderableGridAdaptor
    {
        private readonly IDiscreteGridPointCoverage discreteGridPointCoverage;

        public DiscreteRenderableGridAdaptor(IDiscreteGridPointCoverage discreteGridPointCoverage)
        {
            this.discreteGridPointCoverage = discreteGridPointCoverage;
        }

        public int NumberOfCellsX
        {
            get { return discreteGridPointCoverage.Size1; }
        }

        public int NumberOfCellsY
        {
            get { return discreteGridPointCoverage.Size2; }
        }

        /// <summary>
        /// Nothing is cached, so every call reads the coverage again; the grid builder reads each
        /// vertex more than once while it links neighbours.
        /// </summary>
        public double GetVertexX(int i, int j)
        {
            return discreteGridPointCoverage.X.Values[i, j];
        }

        public double GetVertexY(int i, int j)
        {
            return discreteGridPointCoverage.Y.Values[i, j];
        }
    }
}
