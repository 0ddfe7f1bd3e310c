using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An automation peer for <see cref="CartesianSeries"/>.
    /// </summary>
    public class CartesianSeriesAutomationPeer : ChartSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CartesianSeriesAutomationPeer(CartesianSeries owner)
            : base(owner)
        {
        }
    }
}
