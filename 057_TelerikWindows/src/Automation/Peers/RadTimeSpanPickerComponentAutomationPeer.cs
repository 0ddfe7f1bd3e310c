namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes one unit list (<see cref="RadTimeSpanPickerComponent"/>) of the time-span picker's drop-down to UI Automation.
    /// </summary>
    public class RadTimeSpanPickerComponentAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadTimeSpanPickerComponentAutomationPeer(RadTimeSpanPickerComponent owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        protected override string GetClassNameCore()
        {
            return "RadTimeSpanPickerComponent";
        }
    }
}
