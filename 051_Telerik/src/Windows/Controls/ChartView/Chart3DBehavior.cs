/*
 * Base for behaviors attached to a 3D Cartesian chart. It stores the current chart and the chart's
 * render surface, and overrides can detach handlers from the old objects, call base to swap the
 * field, then attach to the new ones.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class Chart3DBehavior : InheritanceContextPropagator
    {
        internal RadCartesianChart3D chart;
        internal Canvas renderSurface;

        internal virtual void OnChartChanged(RadCartesianChart3D newChart)
        {
            this.chart = newChart;
        }

        internal virtual void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            this.renderSurface = newRenderSurface;
        }
    }
}
