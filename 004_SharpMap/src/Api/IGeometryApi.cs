/*
 * Contract for geometry operations: Triangulate and Averaging derive values at target points from
 * source points carrying values, Averaging also taking cell corners, and FindCells returns cells
 * from a file path along with their count.
 */
namespace SharpMap.Api
{
    /// <summary>
    /// Geometric interpolation and cell lookup operations.
    /// </summary>
    public interface IGeometryApi
    {
        double[] Triangulate(double[] sourceX, double[] sourceY, double[] sourceZ, double[] targetX, double[] targetY);

        double[] Averaging(double[] sourceX, double[] sourceY, double[] sourceZ, double[] targetX, double[] targetY,
                           double[,] cellcornersX, double[,] cellcornersY, int[] numCellCorners, int method = 1,
                           int nsmin = 1, double rcel = 1d);

        int[] FindCells(string netFilePath, out int numCells);
    }
}
