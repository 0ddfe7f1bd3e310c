/*
 * Provides a categorical chart series whose points carry both a value and a bubble size, drawn as
 * ellipse markers. The constructor creates the BubbleSeriesModel that holds the points and
 * subscribes to its modification event. ValueBinding and BubbleSizeBinding are copied into a
 * BubbleSeriesDataSource by InitDataBinding. They are pushed again whenever they change after the
 * template is applied, and also into the sampling data source if one exists. Colouring follows
 * PaletteMode: Series mode defers to the base, while DataPoint mode gives each visible realized
 * marker its own palette entry. Legend items, legend brushes, hover opacity and mouse enter/leave
 * are handled by a MixedLegendSettingsHelper that the constructor creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a chart series that draws chart marker whose size is determined by an additional value.
    /// The marker can be configured to be an Ellipse or a Rectangle.
    /// <seealso cref="Telerik.Windows.Controls.ChartView.CategoricalSeriesBase" />
    /// </summary>
    public class BubbleSeries : CategoricalSeriesBase
    {
        /// <summary>
        /// Identifies the <see cref="ValueBinding" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueBindingProperty = DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(BubbleSeries), new PropertyMetadata(null, OnValueBindingChanged));
        /// <summary>
        /// Identifies the <see cref="BubbleSizeBinding" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BubbleSizeBindingProperty = DependencyProperty.Register("BubbleSizeBinding", typeof(DataPointBinding), typeof(BubbleSeries), new PropertyMetadata(null, OnBubbleSizeBindingChanged));

        /// <summary>
        /// Holds the data points and the bubble size selector. It is created once in the
        /// constructor and returned by Model, so DataPoints and BubbleSizeSelector both read
        /// through this same instance.
        /// </summary>
        internal Telerik.Charting.BubbleSeriesModel model;
        /// <summary>
        /// Plain backing field for PaletteMode, not a dependency property, and it starts at Series.
        /// ApplyPaletteCore, UpdateOpacity and OnDataPointsModified all branch on it.
        /// </summary>
        private SeriesPaletteMode paletteModeCache = SeriesPaletteMode.Series;


        static BubbleSeries()
        {
            // Overriding the default style key makes WPF look up the implicit style keyed by
            // BubbleSeries instead of the base class style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BubbleSeries), new FrameworkPropertyMetadata(typeof(BubbleSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BubbleSeries"/> class.
        /// </summary>
        public BubbleSeries()
        {
            this.model = new Telerik.Charting.BubbleSeriesModel();
            // Point collection changes are routed to OnDataPointsModified, which rebuilds legend
            // items when the legend works per data point.
            this.model.DataPointsModified += this.OnDataPointsModified;
            // The helper must exist from construction on, because LegendSettingsInternal,
            // UpdateUICore, UpdateOpacity and the mouse handlers use it without a null check.
            this.legendHelper = new MixedLegendSettingsHelper(this);
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the drawn marker's value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ValueBinding
        {
            get { return this.GetValue(ValueBindingProperty) as DataPointBinding; }
            set { this.SetValue(ValueBindingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the drawn marker's size.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding BubbleSizeBinding
        {
            get { return this.GetValue(BubbleSizeBindingProperty) as DataPointBinding; }
            set { this.SetValue(BubbleSizeBindingProperty, value); }
        }

        /// <summary>
        /// Gets the data points of the chart series.
        /// </summary>
        public Telerik.Charting.DataPointCollection<Telerik.Charting.BubbleDataPoint> DataPoints
        {
            get
            {
                // The cast holds because Model returns the model field, which is created as a
                // BubbleSeriesModel.
                return (this.Model as Telerik.Charting.BubbleSeriesModel).DataPoints;
            }
        }

        /// <summary>
        /// <para>When set to Series, the series will be painted according to <see cref="P:Telerik.Windows.Controls.ChartView.ChartPalette.GlobalEntries" />.</para>
        /// <para>When set to DataPoint, the marker will be painted with <see cref="P:Telerik.Windows.Controls.ChartView.ChartPalette.GlobalEntries" /> per each marker.</para>
        /// </summary>
        public SeriesPaletteMode PaletteMode
        {
            get
            {
                return this.paletteModeCache;
            }
            set
            {
                // Assigning the mode it already has returns without invalidating, so it causes no
                // repaint.
                if (this.paletteModeCache != value)
                {
                    this.paletteModeCache = value;
                    // Invalidating the palette leads back into ApplyPaletteCore, which then takes
                    // the branch for the new mode.
                    this.InvalidatePalette();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ChartBubbleSizeSelector" /> responsible for conversion of DataValue to bubble data size.
        /// </summary>
        public Telerik.Charting.ChartBubbleSizeSelector BubbleSizeSelector
        {
            get
            {
                // The getter reads the selector through a cast of the model, and the setter writes
                // to the same model field, so both sides always touch one object.
                return (this.model as Telerik.Charting.BubbleSeriesModel).BubbleSizeSelector;
            }
            set
            {
                this.model.BubbleSizeSelector = value;
            }
        }

        internal override Telerik.Charting.ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        internal override bool SupportsDefaultVisuals
        {
            get
            {
                // Returning true means every point gets a default visual from
                // CreateDefaultDataPointVisual.
                return true;
            }
        }

        internal override bool SupportsShapeBatching
        {
            get
            {
                // Batching is allowed for bubbles. When UseShapeBatching is on, all markers come
                // from a single ellipse batch.
                return true;
            }
        }

        internal override Telerik.Charting.RadSize DefaultVisualSize
        {
            get
            {
                // The default marker visual is 10 by 10.
                return new Telerik.Charting.RadSize(10, 10);
            }
        }

        internal override string Family
        {
            get
            {
                // Family name reported for this series type.
                return "Bubble";
            }
        }

        internal override IShape CreateDefaultDataPointVisual()
        {
            // The batched path returns one ellipse batch from the shared render target. Otherwise
            // each point gets its own ellipse.
            if (this.UseShapeBatching)
            {
                return this.sharedRenderTarget.CreateEllipseBatch();
            }
            else
            {
                IShape shape = this.sharedRenderTarget.CreateEllipse();
                // Only the XAML ellipse implementation is flagged to set its data context. Any
                // other shape kind is returned as created.
                if (shape is XamlEllipse)
                {
                    (shape as XamlEllipse).shouldSetDataContext = true;
                }
                return shape;
            }
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            // InitDataBinding and both binding change callbacks cast the series data source to
            // this type before setting its bindings.
            return new BubbleSeriesDataSource();
        }

        /// <summary>
        /// Initializes the data binding for this series.
        /// </summary>
        internal override void InitDataBinding()
        {
            // The base initialization runs first, and the two bindings are copied afterwards. The
            // cast assumes the data source was built by CreateDataSourceInstance.
            base.InitDataBinding();
            BubbleSeriesDataSource dataSource = (BubbleSeriesDataSource)this.dataSource;
            dataSource.BubbleSizeBinding = this.BubbleSizeBinding;
            dataSource.ValueBinding = this.ValueBinding;
        }

        internal override void ApplyPaletteCore()
        {
            // In Series mode the base palette logic applies and nothing per point is done.
            if (this.paletteModeCache == SeriesPaletteMode.Series)
            {
                base.ApplyPaletteCore();
                return;
            }

            // A hidden model leaves all visuals untouched.
            if (!this.Model.IsVisible)
            {
                return;
            }

            foreach (IShape visual in this.realizedDataPointDefaultVisuals)
            {
                // Hidden markers keep whatever brushes they already have.
                if (visual.Visibility != Visibility.Visible)
                {
                    continue;
                }

                DataPoint point = visual.DataPoint;
                // A point with a negative CollectionIndex is skipped, so the palette lookup only
                // runs for indexed points.
                if (point.CollectionIndex < 0)
                {
                    continue;
                }

                // A null entry clears the palette from the marker, so colours from an earlier
                // entry do not remain on it.
                PaletteEntry? entry = this.GetPaletteEntry(point);
                if (entry != null)
                {
                    this.ApplyPaletteToDefaultVisual(visual, entry.Value);
                }
                else
                {
                    this.ClearPaletteFromDefaultVisual(visual);
                }
            }
        }

        internal override object GetLabelContent(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelDefinition definition)
        {
            // Labels are produced entirely by the base implementation.
            return base.GetLabelContent(labelInfo, definition);
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            // The sampling source receives the same three bindings plus one aggregate function per
            // member. With the default averaging, two points with sizes 10 and 30 that are
            // aggregated together produce a size of 20.
            return new BubbleSeriesSamplingDataSource(chartDataSource, this)
            {
                CategoryBinding = this.CategoryBinding,
                ValueBinding = this.ValueBinding,
                BubbleSizeBinding = this.BubbleSizeBinding,
                CategoryAggregateFunction = this.GetCategoryAggregateFunction(),
                ValueAggregateFunction = this.GetValueAggregateFunction(),
                BubbleSizeAggregateFunction = this.BubbleSizeAggregateFunction()
            };
        }

        /// <summary>
        /// Creates the automation peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer and Basic gives the base peer. Any other mode gives a
            // BubbleSeriesAutomationPeer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new BubbleSeriesAutomationPeer(this);
            }
        }

        /// <summary>
        /// Gets the aggregate function used for BubbleSize sampling.
        /// </summary>
        protected virtual ChartAggregateFunction BubbleSizeAggregateFunction()
        {
            // Override this to change how bubble sizes are combined during sampling. The default
            // is the average.
            return new ChartAverageFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for Value sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetValueAggregateFunction()
        {
            // Override this to change how values are combined during sampling. The default is the
            // average.
            return new ChartAverageFunction();
        }

        private static void OnValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BubbleSeries series = (BubbleSeries)target;
            // Before the template is applied the change is only stored, and InitDataBinding reads
            // the property's current value when it runs.
            if (series.IsTemplateApplied)
            {
                ((BubbleSeriesDataSource)series.dataSource).ValueBinding = (DataPointBinding)args.NewValue;

                // A sampling data source is optional, so it is only updated when present.
                if (series.samplingDataSource != null)
                {
                    ((BubbleSeriesSamplingDataSource)series.samplingDataSource).ValueBinding = (DataPointBinding)args.NewValue;
                }
            }
        }

        private static void OnBubbleSizeBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BubbleSeries series = (BubbleSeries)target;
            // Follows the same rule as the value binding callback: data sources are updated only
            // after the template is applied, and the sampling source only if it exists.
            if (series.IsTemplateApplied)
            {
                ((BubbleSeriesDataSource)series.dataSource).BubbleSizeBinding = (DataPointBinding)args.NewValue;

                if (series.samplingDataSource != null)
                {
                    ((BubbleSeriesSamplingDataSource)series.samplingDataSource).BubbleSizeBinding = (DataPointBinding)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Identifies the <see cref="LegendSettings" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(ChartLegendSettings), typeof(BubbleSeries), new PropertyMetadata(OnLegendSettingsChanged));

        /// <summary>
        /// Gets or sets the <see cref="ChartLegendSettings" /> used to manage the legend item for this series.
        /// </summary>
        public ChartLegendSettings LegendSettings
        {
            get
            {
                // The getter reads the helper's settings rather than GetValue. The two stay in
                // step because OnLegendSettingsChanged copies each new value into the helper.
                return this.LegendSettingsInternal;
            }
            set
            {
                this.SetValue(LegendSettingsProperty, value);
            }
        }

        internal override ChartLegendSettings LegendSettingsInternal
        {
            get
            {
                return this.legendHelper.LegendSettings;
            }
        }
        /// <summary>
        /// Shared by the legend, opacity, brush and mouse members of this series.
        /// </summary>
        internal MixedLegendSettingsHelper legendHelper;
        internal override IEnumerable<LegendItem> EnumerateLegendItems()
        {
            // Items are yielded one by one as the helper produces them.
            foreach (LegendItem item in this.legendHelper.EnumerateLegendItems())
            {
                yield return item;
            }
        }
        internal override void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            // With per-point colouring or DataPointLegendSettings, the helper adjusts opacity per
            // legend item. Otherwise the base adjusts the whole series.
            if (this.paletteModeCache == SeriesPaletteMode.DataPoint || this.legendHelper.LegendSettings is DataPointLegendSettings)
            {
                this.legendHelper.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
            else
            {
                base.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
        }
        internal override void UpdateUICore(ChartLayoutContext context)
        {
            // Old brush binders are disposed before the base rebuilds the visuals. Legend brushes
            // are then refreshed from the updated visuals.
            this.legendHelper.DisposeBrushBinders();
            base.UpdateUICore(context);
            this.UpdateLegendBrushes();
        }
        internal override void UpdateLegendSettings(string propertyName)
        {
            base.UpdateLegendSettings(propertyName);
            // A null property name means everything changed, so both titles and marker geometries
            // are refreshed.
            if (propertyName == null || propertyName == "TitleBinding")
            {
                this.legendHelper.UpdateLegendTitles();
            }
            if (propertyName == null || propertyName == "MarkerGeometry")
            {
                this.legendHelper.UpdateLegendMarkerGeometries();
            }
        }
        internal override void UpdateLegendBrushes()
        {
            this.legendHelper.UpdateLegendBrushes();
        }
        private static void OnLegendSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Assigning the same settings object again does nothing.
            if (args.OldValue == args.NewValue)
            {
                return;
            }
            BubbleSeries series = target as BubbleSeries;
            // The helper gets the new settings before OnLegendSettingsChanged runs, so code in
            // that call that reads LegendSettingsInternal already sees the new value.
            series.legendHelper.LegendSettings = args.NewValue as ChartLegendSettings;
            series.OnLegendSettingsChanged(args.OldValue as ChartLegendSettings, args.NewValue as ChartLegendSettings);
        }

        private void OnDataPointsModified(object sender, EventArgs args)
        {
            // Without a chart there are no legend items to invalidate.
            if (this.chart != null)
            {
                // Legend items depend on individual points only in per-point mode, so only then
                // are they rebuilt.
                if (this.paletteModeCache == SeriesPaletteMode.DataPoint || this.legendHelper.LegendSettings is DataPointLegendSettings)
                {
                    this.chart.InvalidateLegendItems();
                }
            }
        }
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The helper is notified before the base handles the event.
            this.legendHelper.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // The helper resets its hover state before the base handles the leave.
            this.legendHelper.OnMouseLeave();
            base.OnMouseLeave(e);
        }
    }
}
