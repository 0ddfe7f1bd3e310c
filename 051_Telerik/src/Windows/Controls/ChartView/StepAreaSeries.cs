using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// An area series under a line of steps, with its risers where <see cref="RisersPosition"/> puts them.
    /// </summary>
    public class StepAreaSeries : AreaSeries
    {
        public static readonly DependencyProperty RisersPositionProperty = DependencyProperty.Register("RisersPosition", typeof(StepSeriesRisersPosition), typeof(StepAreaSeries), new PropertyMetadata(StepSeriesRisersPosition.Default, OnRisersPositionChanged));

        static StepAreaSeries()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StepAreaSeries), new FrameworkPropertyMetadata(typeof(StepAreaSeries)));
        }

        /// <summary>
        /// Where the risers of the steps stand.
        /// </summary>
        public StepSeriesRisersPosition RisersPosition
        {
            get { return (StepSeriesRisersPosition)this.GetValue(RisersPositionProperty); }
            set { this.SetValue(RisersPositionProperty, value); }
        }

        internal override StrokedSeriesRenderer CreateRenderer()
        {
            return new StepAreaRenderer();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new StepAreaSeriesAutomationPeer(this);
        }

        private static void OnRisersPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StepAreaSeries series = (StepAreaSeries)d;
            ((StepAreaRenderer)series.strokedRenderer).risersPosition = (StepSeriesRisersPosition)e.NewValue;
            if (series.chart != null && series.chart.chartArea != null)
            {
                series.chart.chartArea.Invalidate(ChartAreaInvalidateFlags.InvalidateSeries);
            }
        }
    }
}
