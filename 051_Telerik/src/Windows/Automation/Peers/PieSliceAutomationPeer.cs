using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a Pie Slice.
    /// </summary>
    public class PieSliceAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PieSliceAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning Path.</param>
        public PieSliceAutomationPeer(Path owner)
            : base(owner)
        {
        }

        internal override string GetValue()
        {
            // The slice's text is its PieDataPoint Value, formatted by that value's ToString.
            return (this.OwningDataPoint as Charting.PieDataPoint).Value.ToString();
        }

        /// <summary>
        /// Deselects every data point in the owning pie series, not only this slice.
        /// </summary>
        internal override void ClearSelection()
        {
            PieSeries series = this.OwningSeries as PieSeries;
            foreach (Charting.DataPoint dataPoint in series.DataPoints)
            {
                dataPoint.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"pie slice".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Fixed English text that screen readers announce as the control type.
            return "pie slice";
        }
    }
}
