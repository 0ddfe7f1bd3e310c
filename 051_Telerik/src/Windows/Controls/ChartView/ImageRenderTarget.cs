/*
 * Base class for render targets that draw all shapes into one image. The image presenter is added
 * to the chart's LightRenderersContainer when the first series attaches and removed when the last
 * one detaches. Each invalidation resizes the image if the plot area size changed, recomputes the
 * pan offset, lets the subclass render into the image, and then paints the image over the plot
 * area.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Provides store and invalidate functionality of an image on which the different shapes are drawn.
    /// </summary>
	internal abstract class ImageRenderTarget : RenderTarget
    {
        protected abstract void RenderCore();
        protected abstract ImageSource CreateRenderTarget(RadSize size);

        public override void AttachToSeries(PointTemplateSeries series)
        {
            base.AttachToSeries(series);
                    
            // A count of one means this series is the first, so the presenter is created once for
            // all series of this target.
            if (this.SeriesChildrenDict.Count == 1)
            {
                AttachImageToChart(this.chart);
            }            
        }

        public override void DetachFromSeries(PointTemplateSeries series)
        {
            base.DetachFromSeries(series);

            if (this.SeriesChildrenDict.Count == 0)
            {
                DetachImageFromChart(this.chart);
            }
        }

        internal virtual RadSize SnapPlotAreaSize(RadRect plotArea)
        {
            return new RadSize(plotArea.Width, plotArea.Height);
        }

        protected override void OnInvalidate()
        {
            if (this.SeriesChildrenDict.Count == 0) return;

            // Order matters: the image must exist at the right size before the offset is set and
            // RenderCore draws into it, and UpdatePresenter shows the result afterwards.
            var plotArea = chart.chartArea.plotArea.layoutSlot;

            ResizeImage(plotArea);

            Offset = CalculateOffset(plotArea, lastLayoutContext);

            RenderCore();
            UpdatePresenter(plotArea);
        }        

        protected virtual void AttachImageToChart(RadChartBase chart)
        {
            // Without a render surface no presenter is created, and Presenter stays null.
            if (chart == null || chart.renderSurface == null) return;

            CreatePresenter();
         
            // Turning off hit testing keeps the overlay image from taking mouse input over the
            // plot area.
            Presenter.IsHitTestVisible = false;
            chart.LightRenderersContainer.Children.Add(Presenter);
        }

        protected virtual void DetachImageFromChart(RadChartBase chart)
        {
            if (chart == null || chart.renderSurface == null) return;

            chart.LightRenderersContainer.Children.Remove(Presenter);

            Presenter = null;
            lastPlotAreaSize = RadSize.Invalid;
        }

        private static RadPoint CalculateOffset(RadRect plotArea, ChartLayoutContext context)
        {
            // Example: PanOffset (-50,0) and a plot area at (30,10) give an offset of (-80,-10),
            // so a shape slot at x=100 lands at pixel 20 of the image.
            double hOffset = context.PanOffset.X - plotArea.X;
            double vOffset = context.PanOffset.Y - plotArea.Y;
            return new RadPoint(hOffset, vOffset);
        }
       
        private void ResizeImage(RadRect plotArea)
        {
            // A new image is created only when the snapped size differs from the last one, so
            // repeated invalidations at the same size reuse the existing image.
            RadSize size = SnapPlotAreaSize(plotArea);

            if (this.lastPlotAreaSize != size)
            {
                this.source = CreateRenderTarget(size);                
                this.lastPlotAreaSize = size;
            }
        }
              
        private void CreatePresenter()
        {                    
            visual = new DrawingVisual();
            
            DrawingVisualContainer container = new DrawingVisualContainer();
            container.AddChild(visual);
            this.Presenter = container;
        }

        private void UpdatePresenter(RadRect plotArea)
        {
            using (DrawingContext context = visual.RenderOpen())
            {
                var size = SnapPlotAreaSize(plotArea);
                // The image is drawn at the plot area origin using the snapped size, which is the
                // same size it was created with.
                var rect = new Rect(plotArea.X, plotArea.Y, size.Width, size.Height);

                context.DrawImage(this.source, rect);
            }
        }

        private Telerik.Charting.RadSize lastPlotAreaSize = Telerik.Charting.RadSize.Empty;
        internal UIElement Presenter;    
        internal Telerik.Charting.RadPoint Offset;
        ImageSource source;
        DrawingVisual visual;                
    }
}
