using System.Windows;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation object for Series Item in <see cref="FunnelSeries"/>.
    /// </summary>
    public class FunnelSegmentAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunnelSegmentAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public FunnelSegmentAutomationPeer(Path owner)
            : base(owner)
        {
        }

        internal override string GetValue()
        {
            // The cast assumes the owning point is a FunnelDataPoint, and its numeric Value is
            // reported as text.
            return (this.OwningDataPoint as FunnelDataPoint).Value.ToString();
        }

        internal override void ClearSelection()
        {
            // Every point in the owning funnel series is deselected, including this one. Select
            // re-selects this point right after.
            var series = this.OwningSeries as FunnelSeries;
            foreach (var point in series.DataPoints)
            {
                point.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets the localized control type for this instance of <see cref="FunnelSegmentAutomationPeer"/>.
        /// </summary>
        /// <returns>Returns "funnel segment".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "funnel segment";
        }
    }
}
