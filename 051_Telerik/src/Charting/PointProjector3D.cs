/*
 * Base contract for turning a 3D chart point into a 2D point.
 */
namespace Telerik.Charting
{
    internal abstract class PointProjector3D
    {
        internal abstract RadPoint Project(RadPoint3D point);
    }
}
