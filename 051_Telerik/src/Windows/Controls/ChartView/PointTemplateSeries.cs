using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.Legend;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A series whose points get default visuals (markers, bars, sticks) drawn by a render target: the one its
    /// render options make (XAML elements unless other options are set).
    /// </summary>
    public abstract class PointTemplateSeries : ChartSeries
    {
        public static readonly DependencyProperty RenderOptionsProperty =
            DependencyProperty.Register("RenderOptions", typeof(ChartRenderOptions), typeof(PointTemplateSeries), new PropertyMetadata(null, OnRenderOptionsPropertyChanged));

        public static readonly DependencyProperty DefaultVisualStyleProperty =
            DependencyProperty.Register("DefaultVisualStyle", typeof(Style), typeof(PointTemplateSeries), new PropertyMetadata(null, OnDefaultVisualStyleChanged));

        public static readonly DependencyProperty DefaultVisualStyleSelectorProperty =
            DependencyProperty.Register("DefaultVisualStyleSelector", typeof(StyleSelector), typeof(PointTemplateSeries), new PropertyMetadata(null, OnDefaultVisualStyleSelectorChanged));

        internal Style defaultVisualStyleCache;
        internal StyleSelector defaultVisualStyleSelectorCache;

        /// <summary>
        /// The label connectors of the series, faded with its labels while another series is hovered.
        /// </summary>
        internal readonly Path labelConnectorsPath = new Path { Tag = LabelConnectorsTag };

        private LegendItem legendItem;

        /// <summary>
        /// The options in use: RenderOptions when set, else the series' own.
        /// </summary>
        internal ChartRenderOptions renderOptions;

        internal IRenderTarget sharedRenderTarget;

        /// <summary>
        /// The default visuals of the shown points, the first ones in the order of the points; the visuals not in use
        /// are collapsed.
        /// </summary>
        internal readonly List<IShape> realizedDataPointDefaultVisuals = new List<IShape>();

        /// <summary>
        /// The content presenters that show points by a template.
        /// </summary>
        internal readonly List<ContentPresenter> realizedDataPointContentPresenters = new List<ContentPresenter>();

        internal PointTemplateSeries()
        {
            this.renderOptions = new XamlRenderOptions();
            this.renderOptions.AddListener(this);
        }

        /// <summary>
        /// How the default visuals are drawn.
        /// </summary>
        public ChartRenderOptions RenderOptions
        {
            get { return (ChartRenderOptions)this.GetValue(RenderOptionsProperty); }
            set { this.SetValue(RenderOptionsProperty, value); }
        }

        /// <summary>
        /// The style of the default visuals of the points.
        /// </summary>
        public Style DefaultVisualStyle
        {
            get { return (Style)this.GetValue(DefaultVisualStyleProperty); }
            set { this.SetValue(DefaultVisualStyleProperty, value); }
        }

        /// <summary>
        /// Picks the style of each point's default visual.
        /// </summary>
        public StyleSelector DefaultVisualStyleSelector
        {
            get { return (StyleSelector)this.GetValue(DefaultVisualStyleSelectorProperty); }
            set { this.SetValue(DefaultVisualStyleSelectorProperty, value); }
        }

        /// <summary>
        /// The legend item of the whole series.
        /// </summary>
        internal LegendItem LegendItem
        {
            get
            {
                if (this.legendItem == null)
                {
                    this.legendItem = new LegendItem();
                }

                return this.legendItem;
            }
        }

        /// <summary>
        /// The default visuals are drawn as one batch: the series supports it and its render options ask for it.
        /// </summary>
        internal bool UseShapeBatching
        {
            get
            {
                return this.SupportsShapeBatching && this.renderOptions.UseShapeBatchingIntern;
            }
        }

        /// <summary>
        /// True for a series whose points get a default visual each.
        /// </summary>
        internal virtual bool SupportsDefaultVisuals
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The size of a default visual of a point that has no size of its own (a point of a line or a scatter).
        /// </summary>
        internal virtual RadSize DefaultVisualSize
        {
            get
            {
                return RadSize.Empty;
            }
        }

        /// <summary>
        /// True for a series whose default visuals a render target may draw together as one batch.
        /// </summary>
        internal virtual bool SupportsShapeBatching
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The legend settings in use by the series (none unless the series keeps them).
        /// </summary>
        internal virtual ChartLegendSettings LegendSettingsInternal
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The series has a render target: series that draw shapes of their own (lines, areas) make them here.
        /// </summary>
        internal virtual void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
        }

        internal virtual IShape CreateDefaultDataPointVisual()
        {
            return null;
        }

        internal virtual void ApplyPaletteToDefaultVisual(IShape visual, PaletteEntry entry)
        {
            visual.Fill = entry.Fill;
            visual.Stroke = entry.Stroke;
        }

        internal virtual void ClearPaletteFromDefaultVisual(IShape visual)
        {
            visual.ClearValue(ShapePropertyKeys.FillPropertyKey);
            visual.ClearValue(ShapePropertyKeys.StrokePropertyKey);
        }

        /// <summary>
        /// Each shown point gets its default visual in its slot (a visual of the default size centred on a point
        /// without a size).
        /// </summary>
        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);

            if (!this.SupportsDefaultVisuals || this.sharedRenderTarget == null)
            {
                return;
            }

            int index = 0;
            foreach (DataPoint point in this.Model.DataPointsInternal)
            {
                if (point.isEmpty || !point.IsInPlotRange)
                {
                    continue;
                }

                IShape visual;
                if (index < this.realizedDataPointDefaultVisuals.Count)
                {
                    visual = this.realizedDataPointDefaultVisuals[index];
                }
                else
                {
                    visual = this.CreateDefaultDataPointVisual();
                    this.realizedDataPointDefaultVisuals.Add(visual);
                    this.sharedRenderTarget.AddChild(this, visual);
                }

                RadRect slot = point.layoutSlot;
                RadSize size = this.DefaultVisualSize;
                if (slot.Width == 0 && slot.Height == 0 && size != RadSize.Empty)
                {
                    slot = new RadRect(slot.X - size.Width / 2, slot.Y - size.Height / 2, size.Width, size.Height);
                }

                visual.DataPoint = point;
                visual.LayoutSlot = slot;
                visual.Visibility = Visibility.Visible;
                visual.PrepareForArrange();
                index++;
            }

            for (; index < this.realizedDataPointDefaultVisuals.Count; index++)
            {
                this.realizedDataPointDefaultVisuals[index].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The default visuals take the palette entries of their points (the selection palette for selected points);
        /// without an entry they keep their own brushes.
        /// </summary>
        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();

            foreach (IShape visual in this.realizedDataPointDefaultVisuals)
            {
                DataPoint point = visual.DataPoint;
                if (point == null)
                {
                    continue;
                }

                PaletteEntry? entry = this.GetPaletteEntry(point);
                if (entry.HasValue)
                {
                    this.ApplyPaletteToDefaultVisual(visual, entry.Value);
                }
                else
                {
                    this.ClearPaletteFromDefaultVisual(visual);
                }
            }
        }

        /// <summary>
        /// A shape of the series (its line or area) keeps the series' own brush; without one it takes the fill (or the
        /// stroke) of the series' palette entry, else none.
        /// </summary>
        internal void ApplyPaletteBrush(IShape shape, Brush brush, bool fill)
        {
            if (brush != null)
            {
                return;
            }

            PaletteEntry? entry = this.GetPaletteEntry(this.GetPalette());
            if (!entry.HasValue)
            {
                shape.ClearValue(fill ? ShapePropertyKeys.FillPropertyKey : ShapePropertyKeys.StrokePropertyKey);
            }
            else if (fill)
            {
                shape.Fill = entry.Value.Fill;
            }
            else
            {
                shape.Stroke = entry.Value.Stroke;
            }
        }

        /// <summary>
        /// The series' own fill (or stroke) of the shape changed: the shape, once made, takes it (none for null) and an
        /// applied palette is applied again.
        /// </summary>
        internal void OnShapeBrushChanged(IShape shape, Brush brush, bool fill)
        {
            if (shape == null)
            {
                return;
            }

            if (brush == null)
            {
                shape.ClearValue(fill ? ShapePropertyKeys.FillPropertyKey : ShapePropertyKeys.StrokePropertyKey);
            }
            else if (fill)
            {
                shape.Fill = brush;
            }
            else
            {
                shape.Stroke = brush;
            }

            if (this.isPaletteApplied)
            {
                this.UpdatePalette(true);
            }
        }

        /// <summary>
        /// The palette the series takes its brushes from: the selection palette while the series is selected.
        /// </summary>
        internal ChartPalette GetPalette()
        {
            if (this.chart == null)
            {
                return null;
            }

            return this.IsSelected && this.chart.SelectionPalette != null ? this.chart.SelectionPalette : this.chart.Palette;
        }

        /// <summary>
        /// The entry of the palette for the whole series, by the place of the series in its chart.
        /// </summary>
        internal PaletteEntry? GetPaletteEntry(ChartPalette palette)
        {
            return palette == null ? null : palette.GetEntry(this, this.Model.CollectionIndex);
        }

        /// <summary>
        /// The entry for one point, by its place in the series: from the selection palette for a selected point.
        /// </summary>
        internal PaletteEntry? GetPaletteEntry(DataPoint point)
        {
            if (this.chart == null)
            {
                return null;
            }

            ChartPalette palette = point.isSelected && this.chart.SelectionPalette != null ? this.chart.SelectionPalette : this.chart.Palette;
            return palette == null ? null : palette.GetEntry(this, point.CollectionIndex);
        }

        /// <summary>
        /// The shown default visual whose brushes the legend marker of the series takes.
        /// </summary>
        internal IShape GetBestVisualForLegendMarkerBrushes()
        {
            foreach (IShape visual in this.realizedDataPointDefaultVisuals)
            {
                if (visual.Visibility == Visibility.Visible)
                {
                    return visual;
                }
            }

            return null;
        }

        /// <summary>
        /// The size of the points without their own changed: the default visuals are laid out again.
        /// </summary>
        internal void InvalidatePointsSize()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Other options are in use: the series moves to the render target they make.
        /// </summary>
        internal void OnRenderOptionsChanged(ChartRenderOptions oldValue, ChartRenderOptions newValue)
        {
            if (oldValue != null)
            {
                oldValue.RemoveListener(this);
            }

            if (newValue != null)
            {
                newValue.AddListener(this);
            }

            if (this.chart != null)
            {
                this.DetachRenderTarget();
                this.AttachRenderTarget();
            }

            this.Invalidate();
        }

        /// <summary>
        /// A property of the options in use changed: the render target follows it.
        /// </summary>
        internal void OnRenderOptionsPropertyChanged(string propertyName)
        {
            if (this.sharedRenderTarget != null)
            {
                this.sharedRenderTarget.RenderOptionsChanged(this, this.renderOptions);
            }

            this.Invalidate();
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AttachRenderTarget();
        }

        protected override void OnDetached(RadChartBase oldChart)
        {
            this.DetachRenderTarget();
            base.OnDetached(oldChart);
        }

        private static void OnRenderOptionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointTemplateSeries series = (PointTemplateSeries)d;
            ChartRenderOptions oldValue = series.renderOptions;
            series.renderOptions = (ChartRenderOptions)e.NewValue ?? new XamlRenderOptions();
            series.OnRenderOptionsChanged(oldValue, series.renderOptions);
        }

        private static void OnDefaultVisualStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointTemplateSeries series = (PointTemplateSeries)d;
            series.defaultVisualStyleCache = (Style)e.NewValue;
            series.Invalidate();
        }

        private static void OnDefaultVisualStyleSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointTemplateSeries series = (PointTemplateSeries)d;
            series.defaultVisualStyleSelectorCache = (StyleSelector)e.NewValue;
            series.Invalidate();
        }

        private void AttachRenderTarget()
        {
            this.sharedRenderTarget = this.renderOptions.CreateRenderTargetForSeries(this);
            this.sharedRenderTarget.AttachToSeries(this);
            this.OnRenderTargetAttached(this.sharedRenderTarget);
        }

        private void DetachRenderTarget()
        {
            this.realizedDataPointDefaultVisuals.Clear();
            if (this.sharedRenderTarget != null)
            {
                this.sharedRenderTarget.DetachFromSeries(this);
                this.sharedRenderTarget = null;
            }
        }
    }
}
