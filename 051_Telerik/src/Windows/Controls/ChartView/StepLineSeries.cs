using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A line series drawn as steps: flat along each category, with its risers where <see cref="RisersPosition"/> puts them.
    /// </summary>
    public class StepLineSeries : LineSeries
    {
        public static readonly DependencyProperty RisersPositionProperty = DependencyProperty.Register("RisersPosition", typeof(StepSeriesRisersPosition), typeof(StepLineSeries), new PropertyMetadata(StepSeriesRisersPosition.Default, OnRisersPositionChanged));

        static StepLineSeries()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StepLineSeries), new FrameworkPropertyMetadata(typeof(StepLineSeries)));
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
            return new StepLineRenderer();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new StepLineSeriesAutomationPeer(this);
        }

        private static void OnRisersPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StepLineSeries series = (StepLineSeries)d;
            ((StepLineRenderer)series.strokedRenderer).risersPosition = (StepSeriesRisersPosition)e.NewValue;
            if (series.chart != null && series.chart.chartArea != null)
            {
                series.chart.chartArea.Invalidate(ChartAreaInvalidateFlags.InvalidateSeries);
            }
        }
    }
}
