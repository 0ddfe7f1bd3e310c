using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A part of a 3D chart (series, axis, grid) told when it joins a chart and when the chart's render surface changes.
    /// </summary>
    internal interface IChart3DPart
    {
        void OnChartChanged(RadCartesianChart3D chart3D);

        void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface);
    }
}
