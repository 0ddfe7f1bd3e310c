namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes <see cref="RadButton"/> types to UI Automation.
    /// </summary>
    public class RadButtonAutomationPeer : ButtonAutomationPeer
    {
        public RadButtonAutomationPeer(RadButton owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RadButton";
        }
    }
}
