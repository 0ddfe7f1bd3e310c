/*
 * Binds items to SurfaceDataPoint3D points using the X, Y and Z value bindings inherited from its
 * base.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class SurfaceSeriesDataSource3D : XyzSeriesDataSource3D
    {
        protected override IDataPoint CreateDataPoint()
        {
            return new SurfaceDataPoint3D();
        }
    }
}
