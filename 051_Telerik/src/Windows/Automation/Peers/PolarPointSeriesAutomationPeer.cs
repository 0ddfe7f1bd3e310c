using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a PolarPointSeries.
    /// </summary>
    public class PolarPointSeriesAutomationPeer : PolarSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PolarPointSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning PolarPointSeries.</param>
        public PolarPointSeriesAutomationPeer(PolarPointSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"polar point series".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "polar point series";
        }

        /// <summary>
        /// Gets the collection of child elements of the System.Windows.Automation.Peers.AutomationPeer as appropriate for the UI Automation provider type.
        /// </summary>
        /// <returns>A List of AutomationPeers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Outside Full mode the base children are returned unchanged, and no point or label
            // peers are built.
            if (AutomationManager.AutomationMode != AutomationMode.Full)
            {
                return base.GetChildrenCore();
            }

            // Points come before labels. Unlike the line and area series peers, no shape child is
            // listed.
            List<AutomationPeer> children = new List<AutomationPeer>();
            children.AddRange(this.EnumerateDataPointPeers(typeof(PolarPointAutomationPeer)));
            children.AddRange(this.GetLabelsPeers());
            return children;
        }

        /// <summary>
        /// Gets the name of the PolarPointSeries represented by this PolarPointSeriesAutomationPeer.
        /// </summary>
        /// <returns>A string that contains "PolarPointSeries".</returns>
        protected override string GetHelpTextCore()
        {
            // Fixed, non-localized type name used as help text.
            return "PolarPointSeries";
        }
    }
}
