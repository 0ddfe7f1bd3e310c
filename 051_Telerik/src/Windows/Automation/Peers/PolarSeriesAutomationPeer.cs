using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a PolarSeries.
    /// </summary>
    public abstract class PolarSeriesAutomationPeer : ChartSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PolarSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning PolarSeries.</param>
        protected PolarSeriesAutomationPeer(PolarSeries owner)
            : base(owner)
        {
        }
    }
}
