using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="PointAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class PointAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public PointAutomationPeer(Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public PointAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The cast is to CategoricalSeries, so one implementation serves every categorical series
        /// that uses point peers. All points of that series are deselected, not just this one.
        /// </summary>
        internal override void ClearSelection()
        {
            CategoricalSeries categoricalSeries = this.OwningSeries as CategoricalSeries;
            foreach (DataPoint dataPoint in categoricalSeries.DataPoints)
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
            return "point";
        }
    }
}
