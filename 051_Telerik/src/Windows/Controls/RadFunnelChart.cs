/*
 * Provides a chart control that hosts only funnel series and fades series according to a hover
 * mode. The series are held in a PresenterCollection bound to the chart, which also serves as the
 * chart's untyped series list and its list of presenters. HoverMode is a dependency property whose
 * value is copied into a field by its change callback. UpdateSeriesOpacity reads that field to
 * decide whether hovering should change series opacity.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Licensing;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView;

    [TelerikToolboxCategory("Data Visualization")]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public class RadFunnelChart : RadChartBase
    {
        /// <summary>
        /// Identifies the <see cref="HoverMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoverModeProperty = DependencyProperty.Register("HoverMode",
            typeof(FunnelChartHoverMode),
            typeof(RadFunnelChart),
            new PropertyMetadata(OnHoverModeChanged));

        ChartAreaModel funnelArea;
        /// <summary>
        /// Written only by OnHoverModeChanged, and read by the HoverMode getter instead of
        /// GetValue. It starts at the enum's zero value, which matches the property's default
        /// because the metadata sets no default of its own.
        /// </summary>
        FunnelChartHoverMode hoverModeCache;
        PresenterCollection<FunnelSeries> series;
        
        /// <summary>
        /// Gets or sets the behavior applied when the series of the funnel chart are hovered.
        /// </summary>
        public FunnelChartHoverMode HoverMode
        {
            get
            {
                return this.hoverModeCache;
            }

            set
            {
                this.SetValue(HoverModeProperty, value);
            }
        }

        /// <summary>
        /// Gets a collection of funnel series.
        /// </summary>
        public PresenterCollection<FunnelSeries> Series
        {
            get
            {
                return this.series;
            }
        }

        internal override IList SeriesInternal
        {
            get
            {
                return this.series;
            }
        }

        public RadFunnelChart()
        {
            this.series = new PresenterCollection<FunnelSeries>(this);
        }

        internal override ChartAreaModel CreateChartAreaModel()
        {
            this.funnelArea = new ChartAreaModel();
            return this.funnelArea;
        }

        internal override List<PresenterBase> GetAllPresenters()
        {
            List<PresenterBase> presenters = new List<PresenterBase>();

            // Each item is cast to ChartSeries by the foreach, so every entry in the series
            // collection is expected to derive from it.
            foreach (ChartSeries series in this.SeriesInternal)
            {
                presenters.Add(series);
            }

            return presenters;
        }

        internal override void UpdateSeriesOpacity(bool isAtLeastOneSeriesHovered, bool forceUpdate = false)
        {
            // Disabled suppresses hover-driven updates unless forced, so a mode change can still
            // reset opacity once.
            if (this.hoverModeCache == FunnelChartHoverMode.Disabled && !forceUpdate)
            {
                return;
            }

            foreach (ChartSeries series in this.SeriesInternal)
            {
                series.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
        }

        private static void OnHoverModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = d as RadFunnelChart;
            chart.hoverModeCache = (FunnelChartHoverMode)e.NewValue;

            // FadeOtherItems makes every series currently in the collection hit-test visible;
            // series added later, and the other modes, leave IsHitTestVisible as it is.
            if (chart.hoverModeCache == FunnelChartHoverMode.FadeOtherItems)
            {
                foreach (var funnelSeries in chart.series)
                {
                    funnelSeries.IsHitTestVisible = true;
                }
            }

            // The update is forced and uses the legend's current hover state, so opacity is
            // recomputed right away even when the new mode is Disabled.
            var isAnyHovered = chart.LegendItems.Any(legendItem => legendItem.IsHovered);
            chart.UpdateSeriesOpacity(isAnyHovered, true);
        }
    }
}
