/*
 * Projects 3D chart points to 2D by transforming them with the Matrix3D given at construction and
 * keeping only the resulting X and Y. The Z coordinate is discarded.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Media.Media3D;
    using Telerik.Charting;

    internal class MatrixPointProjector3D : PointProjector3D
    {
        private Matrix3D projectionMatrix;

        internal MatrixPointProjector3D(Matrix3D matrix)
        {
            this.projectionMatrix = matrix;
        }

        internal override RadPoint Project(RadPoint3D point)
        {
            var projectedPoint = this.projectionMatrix.Transform(point.ToPoint3D());
            RadPoint result = new RadPoint(projectedPoint.X, projectedPoint.Y);

            return result;
        }
    }
}
