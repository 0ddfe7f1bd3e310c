using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="OhlcSeriesAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class OhlcSeriesAutomationPeer : CartesianSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OhlcSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public OhlcSeriesAutomationPeer(OhlcSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "ohlc series";
        }

        /// <summary>
        /// Gets the collection of AutomationPeer child elements for this <see cref="OhlcSeriesAutomationPeer"/> owner. 
        /// </summary>
        /// <returns>The list of <see cref="AutomationPeer"/> child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Outside Full mode, the children come from the base class, and no stick or label
            // peers are built here.
            if (AutomationManager.AutomationMode != AutomationMode.Full)
            {
                return base.GetChildrenCore();
            }

            var children = new List<AutomationPeer>();
            // Each data point gets an OhlcStickAutomationPeer. Label peers follow all stick peers.
            children.AddRange(this.EnumerateDataPointPeers(typeof (OhlcStickAutomationPeer)));
            children.AddRange(this.GetLabelsPeers());

            return children;
        }
    }
}
