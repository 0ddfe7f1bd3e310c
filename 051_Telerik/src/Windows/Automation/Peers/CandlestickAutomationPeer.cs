using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="CandlestickAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class CandlestickAutomationPeer : SelectableSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CandlestickAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CandlestickAutomationPeer(Candlestick owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CandlestickAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CandlestickAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Deselects every data point of the owning candlestick series, not only the point this
        /// peer stands for.
        /// </summary>
        internal override void ClearSelection()
        {
            CandlestickSeries candlestickSeries = this.OwningSeries as CandlestickSeries;
            foreach (DataPoint dataPoint in candlestickSeries.DataPoints)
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
            // Spelled with a space, unlike "candlestick series" on the series peer. Clients
            // matching on text must use each form as it stands.
            return "candle stick";
        }
    }
}
