using System;
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A plain group of the layout control: it stacks its items in its Orientation.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlGroup : Telerik.Windows.Controls.LayoutControl.LayoutControlGroupBase, IThemable
    {
        static LayoutControlGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlGroup), new FrameworkPropertyMetadata(typeof(LayoutControlGroup)));
        }

        public LayoutControlGroup()
        {
            TelerikLicense.Verify(this);
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlGroup));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ResetTheme();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new LayoutControlGroupAutomationPeer(this);
        }
    }
}
