using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Where the default visuals of point template series are drawn: makes the shapes of its kind (XAML elements or
    /// pixels of a bitmap), holds them by series and redraws them on a layout pass.
    /// </summary>
    internal interface IRenderTarget
    {
        IEllipse CreateEllipse();

        IEllipseBatch CreateEllipseBatch();

        IRectangle CreateRectangle();

        IPath CreatePath();

        IOhlc CreateOhlc();

        ICandlestick CreateCandlestick();

        void AttachToSeries(PointTemplateSeries series);

        void DetachFromSeries(PointTemplateSeries series);

        void RenderOptionsChanged(PointTemplateSeries series, ChartRenderOptions renderOptions);

        void ScheduleInvalidate();

        void Invalidate(ChartLayoutContext context);

        void UpdateClip(bool clipToPlotArea);

        void AddChild(PointTemplateSeries series, IShape child);

        void RemoveChild(PointTemplateSeries series, IShape child);
    }

    /// <summary>
    /// A XAML shape that draws itself when its render target redraws, and follows the target's XAML options.
    /// </summary>
    internal interface IXamlRenderTargetObserver
    {
        void UpdateUI();

        void UpdateRenderOptions(XamlRenderOptions renderOptions);
    }

    /// <summary>
    /// The render target of one series that draws with XAML elements: its shapes stand on the series' render surface.
    /// </summary>
    internal class XamlRenderTarget : RenderTarget
    {
        private PointTemplateSeries series;
        private XamlRenderOptions renderOptions;

        public override IEllipse CreateEllipse()
        {
            return new XamlEllipse();
        }

        public override IEllipseBatch CreateEllipseBatch()
        {
            return new XamlEllipseBatch();
        }

        public override IRectangle CreateRectangle()
        {
            return new XamlRectangle();
        }

        public override IPath CreatePath()
        {
            return new XamlPath(this.series);
        }

        public override IOhlc CreateOhlc()
        {
            return new XamlOhlc();
        }

        public override ICandlestick CreateCandlestick()
        {
            return new XamlCandlestick();
        }

        public override void AttachToSeries(PointTemplateSeries series)
        {
            base.AttachToSeries(series);
            this.series = series;
            this.renderOptions = series.renderOptions as XamlRenderOptions;
        }

        public override void DetachFromSeries(PointTemplateSeries series)
        {
            base.DetachFromSeries(series);
            this.series = null;
        }

        /// <summary>
        /// Hands the new options to the shapes that follow them.
        /// </summary>
        public override void RenderOptionsChanged(PointTemplateSeries series, ChartRenderOptions renderOptions)
        {
            this.renderOptions = renderOptions as XamlRenderOptions;
            foreach (IShape child in this.SeriesChildrenDict[series])
            {
                IXamlRenderTargetObserver observer = child as IXamlRenderTargetObserver;
                if (observer != null)
                {
                    observer.UpdateRenderOptions(this.renderOptions);
                }
            }
        }

        protected override void AddChild(IShape child)
        {
            IXamlRenderTargetObserver observer = child as IXamlRenderTargetObserver;
            if (observer != null)
            {
                observer.UpdateRenderOptions(this.renderOptions);
            }

            IXamlShape shape = child as IXamlShape;
            if (shape != null && this.series != null && this.series.renderSurface != null)
            {
                this.series.renderSurface.Children.Add(shape.Shape);
            }
        }

        protected override void RemoveChild(IShape child)
        {
            IXamlShape shape = child as IXamlShape;
            if (shape != null && this.series != null && this.series.renderSurface != null)
            {
                this.series.renderSurface.Children.Remove(shape.Shape);
            }
        }

        /// <summary>
        /// The shapes that draw themselves do so now.
        /// </summary>
        protected override void OnInvalidate()
        {
            foreach (var children in this.SeriesChildrenDict.Values)
            {
                foreach (IShape child in children)
                {
                    IXamlRenderTargetObserver observer = child as IXamlRenderTargetObserver;
                    if (observer != null)
                    {
                        observer.UpdateUI();
                    }
                }
            }
        }
    }
}
