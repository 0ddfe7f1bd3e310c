using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a PointElement.
    /// </summary>
    public class PolarPointAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PolarPointAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning point element.</param>
        public PolarPointAutomationPeer(Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PolarPointAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning point element.</param>
        public PolarPointAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Deselects every data point of the owning series, not only this point.
        /// </summary>
        internal override void ClearSelection()
        {
            PolarPointSeries series = this.OwningSeries as PolarPointSeries;
            foreach (Charting.DataPoint dataPoint in series.DataPoints)
            {
                dataPoint.IsSelected = false;
            }
        }

        internal override string GetValue()
        {
            // The point's text is its PolarDataPoint Value, formatted by that value's ToString.
            return (this.OwningDataPoint as Charting.PolarDataPoint).Value.ToString();
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"polar point".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "polar point";
        }
    }
}
