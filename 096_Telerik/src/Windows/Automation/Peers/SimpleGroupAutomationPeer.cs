namespace Telerik.Windows.Automation.Peers
{
    using System.Windows;
    using System.Windows.Automation.Peers;

    /// <summary>
    /// Exposes a part of a control (a header, a ruler) to UI Automation as a group, under the
    /// names the owning peer gives it.
    /// </summary>
    public class SimpleGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        public SimpleGroupAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
            this.AutomationControlType = AutomationControlType.Group;
        }

        public AutomationControlType AutomationControlType { get; set; }

        public string ClassName { get; set; }

        public string LocalizedControlType { get; set; }

        public string Name { get; set; }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return this.AutomationControlType;
        }

        protected override string GetClassNameCore()
        {
            return this.ClassName ?? base.GetClassNameCore();
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return this.LocalizedControlType ?? base.GetLocalizedControlTypeCore();
        }

        protected override string GetNameCore()
        {
            return this.Name ?? base.GetNameCore();
        }
    }
}
