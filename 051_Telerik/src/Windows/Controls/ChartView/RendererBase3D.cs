/*
 * Base for 3D renderers that stores two Canvas surfaces, the render surface and the chart render
 * surface. Each surface is updated only through its virtual change callback, so an override must
 * call the base method or the stored surface keeps its old value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class RendererBase3D
    {
        private Canvas renderSurface, chartRenderSurface;
        internal Canvas RenderSurface
        {
            get
            {
                return this.renderSurface;
            }
        }

        internal Canvas ChartRenderSurface
        {
            get
            {
                return this.chartRenderSurface;
            }
        }        

        internal virtual void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            this.renderSurface = newRenderSurface;
        }

        internal virtual void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            this.chartRenderSurface = newRenderSurface;
        }
    }
}
