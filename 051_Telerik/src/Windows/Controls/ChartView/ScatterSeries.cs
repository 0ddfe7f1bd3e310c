using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Renders points with a vertical magnitude determined by <see cref="YValueBinding"/>, and a horizontal magnitude determined by <see cref="XValueBinding"/>.
    /// </summary>
    public abstract class ScatterSeries : CartesianSeries
    {
        /// <summary>
        /// Identifies the <see cref="XValueBinding"/> property.
        /// </summary>
        public static readonly DependencyProperty XValueBindingProperty = DependencyProperty.Register("XValueBinding", typeof(DataPointBinding), typeof(ScatterSeries), new PropertyMetadata(null, OnXValueBindingChanged));

        /// <summary>
        /// Identifies the <see cref="YValueBinding"/> property.
        /// </summary>
        public static readonly DependencyProperty YValueBindingProperty = DependencyProperty.Register("YValueBinding", typeof(DataPointBinding), typeof(ScatterSeries), new PropertyMetadata(null, OnYValueBindingChanged));

        static ScatterSeries()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterSeries), new FrameworkPropertyMetadata(typeof(ScatterSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSeries"/> class.
        /// </summary>
        protected ScatterSeries()
        {
        }

        /// <summary>
        /// Gets or sets an object which binds the XValue property to a property of data points in its data source.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding XValueBinding
        {
            get
            {
                return this.GetValue(XValueBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(XValueBindingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an object which binds the YValue property to a property of data points in its data source.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding YValueBinding
        {
            get
            {
                return this.GetValue(YValueBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(YValueBindingProperty, value);
            }
        }

        internal override bool SupportsDefaultVisuals
        {
            get
            {
                return true;
            }
        }

        internal override bool SupportsShapeBatching
        {
            get { return true; }
        }

        /// <summary>
        /// The distance is Euclidean in both axes, unlike categorical series, so a tap selects the
        /// nearest point in two dimensions.
        /// </summary>
        internal override double GetDistanceToPoint(Point dataPointLocation, Point tapLocation)
        {
            return RadMath.GetPointDistance(dataPointLocation.X, tapLocation.X, dataPointLocation.Y, tapLocation.Y);
        }
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.AutomationAndEye:
                    return base.OnCreateAutomationPeer();
                default:
                    return new ScatterSeriesAutomationPeer(this);
            }
        }

        /// <summary>
        /// Gets the aggregate function used for aggregating the needed data points to a single one based on their XValue.
        /// </summary>
        protected virtual ChartAggregateFunction GetXValueAggregateFunction()
        {
            return new ChartAverageFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for aggregating the needed data points to a single one based on their YValue.
        /// </summary>
        protected virtual ChartAggregateFunction GetYValueAggregateFunction()
        {
            return new ChartAverageFunction();
        }

        private static void OnXValueBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = d as ScatterSeries;
            // Before the template is applied the data source may not exist yet; InitDataBinding
            // copies the current bindings later.
            if (series.IsTemplateApplied)
            {
                var dataSource = series.dataSource as ScatterSeriesDataSource;
                dataSource.XValueBinding = e.NewValue as DataPointBinding;
                // The sampling source exists only while sampling is active, and it must receive
                // the same binding so that sampled and unsampled values agree.
                if (series.samplingDataSource != null)
                {
                    var samplingDataSource = series.samplingDataSource as ScatterSeriesSamplingDataSource;
                    samplingDataSource.XValueBinding = e.NewValue as DataPointBinding;
                }
            }
        }

        private static void OnYValueBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = d as ScatterSeries;
            // The same rules apply here as for XValueBinding: changes are deferred until the
            // template is applied, and the sampling source is updated when it exists.
            if (series.IsTemplateApplied)
            {
                var dataSource = series.dataSource as ScatterSeriesDataSource;
                dataSource.YValueBinding = e.NewValue as DataPointBinding;
                if (series.samplingDataSource != null)
                {
                    var samplingDataSource = series.samplingDataSource as ScatterSeriesSamplingDataSource;
                    samplingDataSource.YValueBinding = e.NewValue as DataPointBinding;
                }
            }
        }
    }
}
