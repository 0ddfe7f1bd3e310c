namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes the suite's list box to UI Automation; its items are exposed as suite list items.
    /// </summary>
    public class RadListBoxAutomationPeer : ListBoxAutomationPeer
    {
        public RadListBoxAutomationPeer(RadListBox owner)
            : base(owner)
        {
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new RadListBoxItemAutomationPeer(item, this);
        }
    }
}
