/*
 * Extends the scatter series with a third bound value, bubble size, and draws each point as an
 * ellipse, either batched or as its own shape. The X, Y and bubble-size bindings are copied into a
 * ScatterBubbleSeriesDataSource when data binding starts. Once the template is applied, each later
 * change is pushed to that data source and, if present, to the sampling data source. Sampling
 * merges points using aggregate functions that average X, Y and bubble size by default, and
 * subclasses can override them. PaletteMode is a plain cached field. Legend behavior, palette
 * application and data-change handling follow the same MixedLegendSettingsHelper pattern as the
 * bar series.
 */
using System;
using System.Collections.Generic;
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
    /// ScatterBubbleSeries renders points with a vertical magnitude determined by <see cref="YValueBinding"/>, 
    /// and a horizontal magnitude determined by <see cref="XValueBinding"/>. Each data point also has its magnitude and is drawn with radius determined by <see cref="BubbleSizeBinding"/>.
    /// </summary>
    public class ScatterBubbleSeries : ScatterSeries
    {
        /// <summary>
        /// Identifies the <see cref="BubbleSizeBinding"/> property.
        /// </summary>
        public static readonly DependencyProperty BubbleSizeBindingProperty = DependencyProperty.Register("BubbleSizeBinding", typeof(DataPointBinding), typeof(ScatterBubbleSeries), new PropertyMetadata(null, OnBubbleSizeBindingChanged));

        /// <summary>
        /// Created in the constructor; every legend override delegates to it.
        /// </summary>
        internal MixedLegendSettingsHelper legendHelper;

        /// <summary>
        /// Owns the data points and the bubble size selector; Model and DataPoints both return it.
        /// </summary>
        private Telerik.Charting.ScatterBubbleSeriesModel model;
        private SeriesPaletteMode paletteModeCache;

        static ScatterBubbleSeries()
        {
            // Makes the control look up its default style keyed by ScatterBubbleSeries rather than
            // by the base type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterBubbleSeries), new FrameworkPropertyMetadata(typeof(ScatterBubbleSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterBubbleSeries"/> class.
        /// </summary>
        public ScatterBubbleSeries()
        {
            this.model = new Telerik.Charting.ScatterBubbleSeriesModel();
            // The handler invalidates legend items only when the series is in a chart and the
            // legend lists data points.
            this.model.DataPointsModified += this.OnDataPointsModified;
            this.legendHelper = new MixedLegendSettingsHelper(this);
        }

        /// <summary>
        /// Gets or sets an object which binds the BubbleSize property to a property of data points in its data source.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding BubbleSizeBinding
        {
            get
            {
                return (DataPointBinding)this.GetValue(BubbleSizeBindingProperty);
            }
            set
            {
                this.SetValue(BubbleSizeBindingProperty, value);
            }
        }

        /// <summary>
        /// Gets the collection of data points being rendered by this series.
        /// </summary>
        public DataPointCollection<ScatterBubbleDataPoint> DataPoints
        {
            get
            {
                // The model's live collection is returned directly.
                return this.model.DataPoints;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the <see cref="Telerik.Windows.Controls.ChartView.SeriesPaletteMode"/> mode in which the series should use the palette.
        /// </summary>
        public SeriesPaletteMode PaletteMode
        {
            get
            {
                return this.paletteModeCache;
            }
            set
            {
                // Not backed by a dependency property, so it takes no part in WPF binding or
                // styling; assigning the same value does not invalidate the palette again.
                if (this.paletteModeCache != value)
                {
                    this.paletteModeCache = value;
                    this.InvalidatePalette();
                }
            }
        }

        /// <summary>
        /// Determines the generated <see cref="LegendItem"/> BubbleSize value.
        /// </summary>
        public ChartBubbleSizeSelector BubbleSizeSelector
        {
            get
            {
                // Stored on the model, not on the series; the summary ties it to the bubble size
                // shown in generated legend items.
                return this.model.BubbleSizeSelector;
            }
            set
            {
                this.model.BubbleSizeSelector = value;
            }
        }

        internal override ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Determines the simplified type of this series.
        /// </summary>
        internal override string Family
        {
            get
            {
                return "Bubble";
            }
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new ScatterBubbleSeriesDataSource();
        }

        internal override void InitDataBinding()
        {
            // Assumes the data source is the instance created by CreateDataSourceInstance.
            var dataSource = this.dataSource as ScatterBubbleSeriesDataSource;
            dataSource.XValueBinding = this.XValueBinding;
            dataSource.YValueBinding = this.YValueBinding;
            dataSource.BubbleSizeBinding = this.BubbleSizeBinding;
            // The bindings are copied before the base call, so the base binding logic works with
            // the current values.
            base.InitDataBinding();
        }

        /// <summary>
        /// In Series mode the base colors the whole series; otherwise each visible, realized
        /// ellipse whose point has a non-negative collection index gets its own palette entry, or
        /// is cleared if it has none.
        /// </summary>
        internal override void ApplyPaletteCore()
        {
            if (this.paletteModeCache == SeriesPaletteMode.Series)
            {
                base.ApplyPaletteCore();
                return;
            }

            // A hidden series is left untouched.
            if (!this.Model.IsVisible)
            {
                return;
            }

            foreach (IShape visualPoint in this.realizedDataPointDefaultVisuals)
            {
                if (visualPoint.Visibility == Visibility.Visible)
                {
                    var dataPoint = visualPoint.DataPoint;
                    if (dataPoint.CollectionIndex >= 0)
                    {
                        PaletteEntry? entry = this.GetPaletteEntry(dataPoint);
                        if (entry != null)
                        {
                            this.ApplyPaletteToDefaultVisual(visualPoint, entry.Value);
                        }
                        else
                        {
                            this.ClearPaletteFromDefaultVisual(visualPoint);
                        }
                    }
                }
            }
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            // Builds the sampling source with a snapshot of the current bindings and fresh
            // aggregate functions; later binding changes reach it through the change callbacks.
            return new ScatterBubbleSeriesSamplingDataSource(chartDataSource, this)
            {
                XValueBinding = this.XValueBinding,
                YValueBinding = this.YValueBinding,
                BubbleSizeBinding = this.BubbleSizeBinding,
                XValueAggregateFunction = this.GetXValueAggregateFunction(),
                YValueAggregateFunction = this.GetYValueAggregateFunction(),
                BubbleSizeAggregateFunction = this.GetBubbleSizeAggregateFunction(),
            };
        }

        internal override IShape CreateDefaultDataPointVisual()
        {
            // Batching returns one shared ellipse batch shape instead of a separate ellipse for
            // each point.
            if (this.UseShapeBatching)
            {
                return sharedRenderTarget.CreateEllipseBatch();
            }
            else
            {
                var visual = sharedRenderTarget.CreateEllipse();
                // Only XAML ellipses get the shouldSetDataContext flag; other shape types are
                // returned unchanged.
                if (visual is XamlEllipse xamlEllipse)
                {
                    xamlEllipse.shouldSetDataContext = true;
                }
                return visual;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled yields no peer, AutomationAndEye uses the base peer, and any other mode
            // gets a bubble-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.AutomationAndEye:
                    return base.OnCreateAutomationPeer();
                default:
                    return new ScatterBubbleSeriesAutomationPeer(this);
            }
        }

        /// <summary>
        /// Gets the aggregate function used for aggregating the needed data points to a single one based on their BubbleSize.
        /// </summary>
        protected virtual ChartAggregateFunction GetBubbleSizeAggregateFunction()
        {
            // Averaging merges sampled points; for example, bubbles of size 2, 4 and 9 become one
            // bubble of size 5.
            return new ChartAverageFunction();
        }

        private static void OnBubbleSizeBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var instance = (ScatterBubbleSeries)target;
            // Before the template is applied only the property changes; InitDataBinding picks up
            // the value later.
            if (instance.IsTemplateApplied)
            {
                ((ScatterBubbleSeriesDataSource)instance.dataSource).BubbleSizeBinding = (DataPointBinding)args.NewValue;
                // The sampling source exists only after it has been created, so it is updated only
                // when present.
                if (instance.samplingDataSource != null)
                {
                    ((ScatterBubbleSeriesSamplingDataSource)instance.samplingDataSource).BubbleSizeBinding = (DataPointBinding)args.NewValue;
                }
            }
        }


        /// <summary>
        /// Identifies the <see cref="LegendSettings"/> property.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty =
            DependencyProperty.Register("LegendSettings", typeof(ChartLegendSettings), typeof(ScatterBubbleSeries), new PropertyMetadata(OnLegendSettingsChanged));

        /// <summary>
        /// Gets or sets the legend related options.
        /// </summary>
        public ChartLegendSettings LegendSettings
        {
            get
            {
                // Returns the helper's settings; OnLegendSettingsChanged keeps them equal to the
                // property value.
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

        internal override IEnumerable<LegendItem> EnumerateLegendItems()
        {
            foreach (LegendItem item in this.legendHelper.EnumerateLegendItems())
            {
                yield return item;
            }
        }

        internal override void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            // Per-item hover opacity goes to the helper when the palette or the legend works per
            // data point; otherwise the base fades the whole series.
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
            // The old brush binders are disposed before the base update, and the legend brushes
            // are rebuilt after it.
            this.legendHelper.DisposeBrushBinders();

            base.UpdateUICore(context);
            this.UpdateLegendBrushes();
        }

        internal override void UpdateLegendSettings(string propertyName)
        {
            base.UpdateLegendSettings(propertyName);

            // A null property name refreshes both titles and marker geometries.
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

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The helper is notified before the base handling runs.
            this.legendHelper.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.legendHelper.OnMouseLeave();
            base.OnMouseLeave(e);
        }

        private static void OnLegendSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Reassigning the same settings object does nothing.
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            var series = target as ScatterBubbleSeries;

            // The helper is updated first, so LegendSettingsInternal already returns the new value
            // during the base notification.
            series.legendHelper.LegendSettings = args.NewValue as ChartLegendSettings;
            series.OnLegendSettingsChanged(args.OldValue as ChartLegendSettings, args.NewValue as ChartLegendSettings);
        }

        /// <summary>
        /// Legend items are per data point only in DataPoint palette mode or with
        /// DataPointLegendSettings, so only then does a change to the points invalidate the chart
        /// legend.
        /// </summary>
        private void OnDataPointsModified(object sender, EventArgs args)
        {
            if (this.chart != null)
            {
                if (this.paletteModeCache == SeriesPaletteMode.DataPoint || this.legendHelper.LegendSettings is DataPointLegendSettings)
                {
                    this.chart.InvalidateLegendItems();
                }
            }
        }
    }
}
