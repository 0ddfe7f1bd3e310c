using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="BarAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class BarAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public BarAutomationPeer(Border owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public BarAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Deselects every data point of the owning bar series, not just the point behind this bar.
        /// </summary>
        internal override void ClearSelection()
        {
            BarSeries barSeries = this.OwningSeries as BarSeries;
            foreach (DataPoint dataPoint in barSeries.DataPoints)
            {
                dataPoint.IsSelected = false;
            }
        }

        internal override string GetValue()
        {
            // The reported value is the categorical point's Value turned into text with ToString.
            return (this.OwningDataPoint as CategoricalDataPoint).Value.ToString();
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Fixed English text. It does not change with the UI culture.
            return "bar item";
        }
    }
}
