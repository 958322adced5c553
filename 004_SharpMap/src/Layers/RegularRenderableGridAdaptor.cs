using System.Linq;
using GeoAPI.Extensions.Coverages;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    /// <summary>
    /// Adaptor for the regular grid
    /// </summary>
    internal class RegularRenderableGridAdaptor : ICurvilinearRenderableGridAdaptor
    {
        private readonly IRegularGridCoverage regularGridCoverage;
        private readonly double[] xvalues;
        private readonly double[] yvalues;

        private readonly bool valuesAtVertices;

        /// <summary>With valuesAtVertices the grid's points are the coverage's X and Y, else the corners around them.</summary>
        public RegularRenderableGridAdaptor(IRegularGridCoverage regularGridCoverage, bool valuesAtVertices = false)
        {
            this.regularGridCoverage = regularGridCoverage;
            this.valuesAtVertices = valuesAtVertices;
            xvalues = regularGridCoverage.X.Values.ToArray();
            yvalues = regularGridCoverage.Y.Values.ToArray();
        }
        #region ICurvilinearRenderableGridAdaptor Members

        /// <summary>
        /// <see cref="ICurvilinearRenderableGridAdaptor.NumberOfCellsX"/>
        /// </summary>
        public int NumberOfCellsX { get { return regularGridCoverage.SizeY + (valuesAtVertices ? 0 : 1); } }

        /// <summary>
        /// <see cref="ICurvilinearRenderableGridAdaptor.NumberOfCellsY"/>
        /// </summary>
        public int NumberOfCellsY { get { return regularGridCoverage.SizeX + (valuesAtVertices ? 0 : 1); } }

        /// <summary>
        /// <see cref="ICurvilinearRenderableGridAdaptor.GetVertexX"/>
        /// </summary>
        public double GetVertexX(int i, int j)
        {
            // The x coordinate depends only on the column index j, so i is not used.
            return GetVertexByIndex(j, xvalues, regularGridCoverage.SizeX, regularGridCoverage.DeltaX);
        }

        /// <summary>
        /// <see cref="ICurvilinearRenderableGridAdaptor.GetVertexY"/>
        /// </summary>
        public double GetVertexY(int i, int j)
        {
            return GetVertexByIndex(i, yvalues, regularGridCoverage.SizeY, regularGridCoverage.DeltaY);
        }

        private double GetVertexByIndex(int index, double[] values, int maxSize, double delta)
        {
            // An axis without values puts every corner at 0.
            if(values.Length == 0)
            {
                return 0;
            }

            if (valuesAtVertices)
            {
                return values[index];
            }

            if (regularGridCoverage.PointPosition == RegularGridPointPosition.LowerLeftCornerPoint)
            {
                // Values already are corners here. Nothing lies past the last one, so the closing
                // corner repeats values[maxSize - 1].
                if(index == maxSize)
                {
                    return values[index - 1];    
                }
                return values[index];
            }

            // Values are centres here: the same half-spacing rule as RegularRenderableGrid. For
            // {0, 10, 20} with maxSize 3, corners are -5, 5, 15, 25. A single value takes its
            // spacing from the coverage's delta.
            if (index == 0)
            {
                return values[0] - 0.5 * (values.Length > 1 ? values[1] - values[0] : delta);
            }
            else if (index == maxSize)
            {
                return values[index - 1] + 0.5 * (values.Length > 1 ? values[index - 1] - values[index - 2] : delta);
            }
            else
            {
                return values[index] - 0.5 * (values[index] - values[index - 1]);
            }
        }

        #endregion
    }
}
