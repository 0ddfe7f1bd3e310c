using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="OhlcStickAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class OhlcStickAutomationPeer : SelectableSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OhlcStickAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public OhlcStickAutomationPeer(OhlcStick owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OhlcStickAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public OhlcStickAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Deselects every data point of the owning OHLC series, not only the point this stick
        /// draws.
        /// </summary>
        internal override void ClearSelection()
        {
            OhlcSeries ohlcSeries = this.OwningSeries as OhlcSeries;
            foreach (Telerik.Charting.DataPoint dataPoint in ohlcSeries.DataPoints)
            {
                dataPoint.IsSelected = false;
            }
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
            return "ohlc stick";
        }
    }
}
