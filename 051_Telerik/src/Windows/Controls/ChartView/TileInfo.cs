/*
 * Holds one surface tile: the source surface point, an optional center that is set only when that
 * point lies away from the corners' average, and the four corner positions.
 */
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal struct TileInfo
    {
        internal SurfacePointInfo original;
        internal Point3D? center;
        internal Point3D topLeft;
        internal Point3D topRight;
        internal Point3D bottomRight;
        internal Point3D bottomLeft;

        internal TileInfo(SurfacePointInfo originalInfo, Point3D? center, Point3D topLeft, Point3D topRight, Point3D bottomRight, Point3D bottomLeft)
        {
            this.original = originalInfo;
            this.center = center;
            this.topLeft = topLeft;
            this.topRight = topRight;
            this.bottomRight = bottomRight;
            this.bottomLeft = bottomLeft;
        }
    }
}
