using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;
using System.Collections;
using Telerik.Charting;
using System.ComponentModel;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// <para>
    /// Creates a RadPieChart which is a circle chart that can be used to display composition of data
    /// via the PieSeries.
    /// </para>
    /// </summary>
    /// <seealso cref="PieSeries"/>
    [TelerikToolboxCategory("Data Visualization")]
    [LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    public class RadPieChart : RadChartBase {

        private ChartAreaModel pieArea;

        PresenterCollection<PieSeries> series;

        /// <summary>
        /// Mirrors HoverModeProperty. It is only updated in OnHoverModeChanged, and the getter
        /// reads this field.
        /// </summary>
        PieChartHoverMode hoverModeCache;

        ChartSmartLabelsStrategyBase smartLabelsStrategyCache;

        #region properties

        /// <summary>
        /// Gets the collection of <see cref="PieSeries"/>, which are used to populate the pie chart
        /// with data.
        /// </summary>
        public PresenterCollection<PieSeries> Series {
            get { return this.series; }
        }

        /// <summary>
        /// Specifies how to highlight the hovered pie slice.
        /// </summary>
        public PieChartHoverMode HoverMode {
            get { return this.hoverModeCache; }
            set {
                this.SetValue(HoverModeProperty, value);
            }
        }

        /// <summary>
        /// Smart labels strategy that will be used to position the labels of the individual slices of all pie series in the chart.
        /// </summary>
        public ChartSmartLabelsStrategyBase SmartLabelsStrategy {
            get { return this.smartLabelsStrategyCache; }
            set {
                // Assigning the same strategy again does nothing. Otherwise the chart moves its
                // listener from the old strategy to the new one and invalidates, so labels are
                // placed again.
                if (this.smartLabelsStrategyCache != value) {
                    if (this.smartLabelsStrategyCache != null) {
                        this.smartLabelsStrategyCache.RemoveListener(this);
                    }
                    this.smartLabelsStrategyCache = value;
                    if (this.smartLabelsStrategyCache != null) {
                        this.smartLabelsStrategyCache.AddListener(this);
                    }
                    this.Invalidate();
                }
            }
        }
        #endregion

        internal override IList SeriesInternal {
            get { return this.series; }
        }

        #region Instance constructor
        /// <summary>
        /// Initializes a new instance of a RadPieChart class.
        /// </summary>
        public RadPieChart()
            : base() {
            this.series = new PresenterCollection<PieSeries>(this);
        }
        #endregion

        internal override ChartAreaModel CreateChartAreaModel() {
            this.pieArea = new ChartAreaModel();
            return this.pieArea;
        }

        internal override ChartSmartLabelsStrategyBase GetSmartLabelsStrategy() {
            return this.smartLabelsStrategyCache;
        }

        #region Update opacity
        internal override void UpdateSeriesOpacity(bool isAtLeastOneSeriesHovered, bool forceUpdate = false) {
            // With no hover mode, opacity is left alone unless the caller forces the update.
            if (this.hoverModeCache == PieChartHoverMode.None && !forceUpdate) {
                return;
            }

            // Every series is treated as a ChartSeries.
            foreach (var item in this.SeriesInternal) {
                (item as ChartSeries).UpdateOpacity(isAtLeastOneSeriesHovered);
            }
        }
        #endregion

        internal override List<PresenterBase> GetAllPresenters() {
            List<PresenterBase> presenters = new List<PresenterBase>();
            foreach (ChartSeries chartSeries in this.SeriesInternal) {
                presenters.Add(chartSeries);
            }

            return presenters;
        }

        /// <summary>
        /// Identifies the <see cref="HoverMode"/>
        /// dependency property
        /// </summary>
        public static readonly DependencyProperty HoverModeProperty = DependencyProperty.Register("HoverMode", typeof(PieChartHoverMode), typeof(RadPieChart), new PropertyMetadata(OnHoverModeChanged));

        /// <summary>
        /// The cache must be set before UpdateSeriesOpacity, since that method reads it.
        /// </summary>
        static void OnHoverModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            RadPieChart pieChart = target as RadPieChart;
            pieChart.hoverModeCache = (PieChartHoverMode)args.NewValue;

            // Series are made hit-test visible only for FadeOtherItems. Other modes leave the flag
            // as it was.
            if (pieChart.hoverModeCache == PieChartHoverMode.FadeOtherItems) {
                foreach (var series in pieChart.series) {
                    series.IsHitTestVisible = true;
                }
            }
            // The update is forced, so switching to None still recomputes opacity from the current
            // legend hover state.
            bool isAtLeastOneSeriesHovered = pieChart.LegendItems.Any(legendItem => legendItem.IsHovered);
            pieChart.UpdateSeriesOpacity(isAtLeastOneSeriesHovered, true);
        }
    }
}
