/*
 * Automation peer for RadGridView that reports the DataGrid control type, uses the owner's runtime
 * type name as the class name, and creates GridViewDataItemAutomationPeer instances for data
 * items, with or without an index. The constructor builds the item peers at once. A row's UI peer
 * can be linked to the cached item peer for the same data item, so that automation events for the
 * row come from the item peer.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Automation.Peers
{
    public class RadGridViewAutomationPeer : GridViewDataControlAutomationPeer
    {
        protected override string GetHelpTextCore()
        {
            return "RadGridView";
        }

        /// <summary>
        /// In Enhanced mode, a missing owner data control gives an empty status instead of calling
        /// the base. Every other case uses the base result.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == Telerik.Windows.Automation.Peers.AutomationMode.Enhanced)
            {
                if (this.OwnerGridViewDataControl == null)
                    return string.Empty;
                else
                    return base.GetItemStatusCore();
            }

            return base.GetItemStatusCore();
        }

        public RadGridViewAutomationPeer(RadGridView owner)
            : base(owner)
        {
            // Item peers are created during construction, so they are available as soon as the
            // peer exists.
            this.GetItemPeers();
        }

        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataGrid;
        }

        public override DataItemAutomationPeer CreateDataItemAutomationPeer(object dataItem)
        {
            return new GridViewDataItemAutomationPeer(dataItem, this);
        }

        public override DataItemAutomationPeer CreateDataItemAutomationPeer(object dataItem, int index)
        {
            return new GridViewDataItemAutomationPeer(dataItem, this, index);
        }

        /// <summary>
        /// Does nothing for a null row, or when the row has no GridViewRowAutomationPeer or
        /// CachedPeers holds no peer for row.Item. Otherwise the row peer's EventsSource becomes
        /// the item peer.
        /// </summary>
        internal void UpdateRowPeerEventsSource(GridViewRow row)
        {
            if (row == null)
            {
                return;
            }

            var rowPeer = System.Windows.Automation.Peers.UIElementAutomationPeer.FromElement(row) as GridViewRowAutomationPeer;
            var rowItemPeer = CachedPeers.FindPeer(row.Item);

            if (rowPeer != null && rowItemPeer != null)
            {
                rowPeer.EventsSource = rowItemPeer;
            }
        }
    }
}
