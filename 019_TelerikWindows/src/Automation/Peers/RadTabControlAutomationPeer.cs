using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a RadTabControl to UI automation as a tab control whose tabs are RadTabItem peers.
    /// </summary>
    public class RadTabControlAutomationPeer : TabControlAutomationPeer
    {
        public RadTabControlAutomationPeer(RadTabControl owner)
            : base(owner)
        {
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new RadTabItemAutomationPeer(item, this);
        }

        protected override string GetClassNameCore()
        {
            return "RadTabControl";
        }
    }

    /// <summary>
    /// Exposes a tab of a RadTabControl to UI automation.
    /// </summary>
    public class RadTabItemAutomationPeer : TabItemAutomationPeer
    {
        public RadTabItemAutomationPeer(object item, TabControlAutomationPeer tabControlAutomationPeer)
            : base(item, tabControlAutomationPeer)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RadTabItem";
        }
    }
}
