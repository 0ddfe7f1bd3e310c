using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a PointElement.
    /// </summary>
    public class RadarPointAutomationPeer : SingleValueSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RadarPointAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning point element.</param>
        public RadarPointAutomationPeer(Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RadarPointAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning point element.</param>
        public RadarPointAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Deselects every data point of the owning series, not only this point.
        /// </summary>
        internal override void ClearSelection()
        {
            RadarPointSeries series = this.OwningSeries as RadarPointSeries;
            foreach (Charting.DataPoint dataPoint in series.DataPoints)
            {
                dataPoint.IsSelected = false;
            }
        }

        internal override string GetValue()
        {
            // Radar points are read as CategoricalDataPoint, and the text is that Value's
            // ToString.
            return (this.OwningDataPoint as Charting.CategoricalDataPoint).Value.ToString();
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"radar point".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "radar point";
        }
    }
}
