/*
 * Sampling source that builds SurfaceDataPoint3D points from aggregated X, Y and Z results. Only
 * the point type differs from its base.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using Telerik.Charting;

    internal class SurfaceSeriesSamplingDataSource3D : XyzSeriesSamplingDataSource3D
    {
        internal SurfaceSeriesSamplingDataSource3D(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
        }
        
        internal override XyzDataPoint3D CreateDataPoint()
        {
            return new SurfaceDataPoint3D();
        }
    }
}
