using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Base of the indicators drawn as a line through their values, one value for each item of their source (placed
    /// by the item's category).
    /// </summary>
    public abstract class LineIndicatorBase : IndicatorBase
    {
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(LineIndicatorBase), new PropertyMetadata(null, OnStrokeChanged));

        public static readonly DependencyProperty CategoryBindingProperty =
            DependencyProperty.Register("CategoryBinding", typeof(DataPointBinding), typeof(LineIndicatorBase), new PropertyMetadata(null, OnCategoryBindingChanged));

        private readonly CategoricalStrokedSeriesModel model = new CategoricalStrokedSeriesModel();
        private readonly LineRenderer renderer = new LineRenderer();
        private IPath strokeShape;

        protected LineIndicatorBase()
        {
            this.renderer.model = this.model;
        }

        public Brush Stroke
        {
            get { return (Brush)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        public DataPointBinding CategoryBinding
        {
            get { return (DataPointBinding)this.GetValue(CategoryBindingProperty); }
            set { this.SetValue(CategoryBindingProperty, value); }
        }

        internal override ChartSeriesModel Model
        {
            get { return this.model; }
        }

        internal override string Family
        {
            get { return "Line"; }
        }

        /// <summary>
        /// An indicator computes its values from all the items of its source: it is not sampled.
        /// </summary>
        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return null;
        }

        internal override void InitDataBinding()
        {
            ((CategoricalSeriesDataSourceBase)this.dataSource).CategoryBinding = this.CategoryBinding;
            base.InitDataBinding();
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);
            this.renderer.Update();
            if (this.strokeShape != null)
            {
                this.strokeShape.Data = this.renderer.strokeShapeGeometry;
            }
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);
            this.strokeShape = renderTarget.CreatePath();
            this.strokeShape.Stroke = this.Stroke;
            this.strokeShape.Data = this.renderer.strokeShapeGeometry;
            renderTarget.AddChild(this, this.strokeShape);
        }

        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();
            if (this.strokeShape != null)
            {
                this.ApplyPaletteBrush(this.strokeShape, this.Stroke, false);
            }
        }

        private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LineIndicatorBase indicator = (LineIndicatorBase)d;
            if (indicator.strokeShape != null)
            {
                indicator.strokeShape.Stroke = (Brush)e.NewValue;
            }
        }

        private static void OnCategoryBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LineIndicatorBase indicator = (LineIndicatorBase)d;
            if (indicator.IsTemplateApplied)
            {
                ((CategoricalSeriesDataSourceBase)indicator.dataSource).CategoryBinding = (DataPointBinding)e.NewValue;
            }
        }
    }

    /// <summary>
    /// Base of the indicators computed from each item's high, low and close over a period.
    /// </summary>
    public abstract class HighLowClosePeriodIndicatorBase : LineIndicatorBase
    {
        public static readonly DependencyProperty HighBindingProperty =
            DependencyProperty.Register("HighBinding", typeof(DataPointBinding), typeof(HighLowClosePeriodIndicatorBase), new PropertyMetadata(null, OnSourcePropertyChanged));

        public static readonly DependencyProperty LowBindingProperty =
            DependencyProperty.Register("LowBinding", typeof(DataPointBinding), typeof(HighLowClosePeriodIndicatorBase), new PropertyMetadata(null, OnSourcePropertyChanged));

        public static readonly DependencyProperty CloseBindingProperty =
            DependencyProperty.Register("CloseBinding", typeof(DataPointBinding), typeof(HighLowClosePeriodIndicatorBase), new PropertyMetadata(null, OnSourcePropertyChanged));

        public static readonly DependencyProperty PeriodProperty =
            DependencyProperty.Register("Period", typeof(int), typeof(HighLowClosePeriodIndicatorBase), new PropertyMetadata(0, OnSourcePropertyChanged));

        public DataPointBinding HighBinding
        {
            get { return (DataPointBinding)this.GetValue(HighBindingProperty); }
            set { this.SetValue(HighBindingProperty, value); }
        }

        public DataPointBinding LowBinding
        {
            get { return (DataPointBinding)this.GetValue(LowBindingProperty); }
            set { this.SetValue(LowBindingProperty, value); }
        }

        public DataPointBinding CloseBinding
        {
            get { return (DataPointBinding)this.GetValue(CloseBindingProperty); }
            set { this.SetValue(CloseBindingProperty, value); }
        }

        /// <summary>
        /// The number of items each value is computed over.
        /// </summary>
        public int Period
        {
            get { return (int)this.GetValue(PeriodProperty); }
            set { this.SetValue(PeriodProperty, value); }
        }

        internal override void InitDataBinding()
        {
            this.UpdateDataSource();
            base.InitDataBinding();
        }

        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HighLowClosePeriodIndicatorBase indicator = (HighLowClosePeriodIndicatorBase)d;
            if (indicator.IsTemplateApplied)
            {
                indicator.UpdateDataSource();
            }
        }

        private void UpdateDataSource()
        {
            HighLowClosePeriodIndicatorDataSourceBase source = (HighLowClosePeriodIndicatorDataSourceBase)this.dataSource;
            source.HighBinding = this.HighBinding;
            source.LowBinding = this.LowBinding;
            source.CloseBinding = this.CloseBinding;
            source.Period = this.Period;
        }
    }

    /// <summary>
    /// The average true range: the moving average, over the period, of the items' true ranges.
    /// </summary>
    public class AverageTrueRangeIndicator : HighLowClosePeriodIndicatorBase
    {
        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new AverageTrueRangeIndicatorDataSource();
        }
    }

    /// <summary>
    /// The commodity channel index: how far each item's typical price lies from its moving average, in mean
    /// deviations over the period.
    /// </summary>
    public class CommodityChannelIndexIndicator : HighLowClosePeriodIndicatorBase
    {
        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new CommodityChannelIndicatorDataSource();
        }
    }

    /// <summary>
    /// The MACD histogram: the difference of the short and the long exponential moving averages of the items' values,
    /// less its own exponential average over the signal period, drawn as bars from zero.
    /// </summary>
    public class MacdhIndicator : IndicatorBase
    {
        public static readonly DependencyProperty ValueBindingProperty =
            DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(MacdhIndicator), new PropertyMetadata(null, OnSourcePropertyChanged));

        public static readonly DependencyProperty CategoryBindingProperty =
            DependencyProperty.Register("CategoryBinding", typeof(DataPointBinding), typeof(MacdhIndicator), new PropertyMetadata(null, OnSourcePropertyChanged));

        public static readonly DependencyProperty LongPeriodProperty =
            DependencyProperty.Register("LongPeriod", typeof(int), typeof(MacdhIndicator), new PropertyMetadata(0, OnSourcePropertyChanged));

        public static readonly DependencyProperty ShortPeriodProperty =
            DependencyProperty.Register("ShortPeriod", typeof(int), typeof(MacdhIndicator), new PropertyMetadata(0, OnSourcePropertyChanged));

        public static readonly DependencyProperty SignalPeriodProperty =
            DependencyProperty.Register("SignalPeriod", typeof(int), typeof(MacdhIndicator), new PropertyMetadata(0, OnSourcePropertyChanged));

        private readonly BarSeriesModel model = new BarSeriesModel();

        public DataPointBinding ValueBinding
        {
            get { return (DataPointBinding)this.GetValue(ValueBindingProperty); }
            set { this.SetValue(ValueBindingProperty, value); }
        }

        public DataPointBinding CategoryBinding
        {
            get { return (DataPointBinding)this.GetValue(CategoryBindingProperty); }
            set { this.SetValue(CategoryBindingProperty, value); }
        }

        public int LongPeriod
        {
            get { return (int)this.GetValue(LongPeriodProperty); }
            set { this.SetValue(LongPeriodProperty, value); }
        }

        public int ShortPeriod
        {
            get { return (int)this.GetValue(ShortPeriodProperty); }
            set { this.SetValue(ShortPeriodProperty, value); }
        }

        public int SignalPeriod
        {
            get { return (int)this.GetValue(SignalPeriodProperty); }
            set { this.SetValue(SignalPeriodProperty, value); }
        }

        internal override ChartSeriesModel Model
        {
            get { return this.model; }
        }

        internal override string Family
        {
            get { return "Bar"; }
        }

        internal override bool SupportsDefaultVisuals
        {
            get { return true; }
        }

        internal override IShape CreateDefaultDataPointVisual()
        {
            return this.sharedRenderTarget.CreateRectangle();
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new MacdhIndicatorDataSource();
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return null;
        }

        internal override void InitDataBinding()
        {
            this.UpdateDataSource();
            base.InitDataBinding();
        }

        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MacdhIndicator indicator = (MacdhIndicator)d;
            if (indicator.IsTemplateApplied)
            {
                indicator.UpdateDataSource();
            }
        }

        private void UpdateDataSource()
        {
            MacdhIndicatorDataSource source = (MacdhIndicatorDataSource)this.dataSource;
            source.CategoryBinding = this.CategoryBinding;
            source.ValueBinding = this.ValueBinding;
            source.LongPeriod = this.LongPeriod;
            source.ShortPeriod = this.ShortPeriod;
            source.SignalPeriod = this.SignalPeriod;
        }
    }
}
