using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tool bar; items that do not fit go to its overflow area.
    /// </summary>
    public class RadToolBar : System.Windows.Controls.ToolBar
    {
        static RadToolBar()
        {
            IsOverflowOpenProperty.OverrideMetadata(typeof(RadToolBar), new FrameworkPropertyMetadata(OnIsOverflowOpenChanged));
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.ToolBarAutomationPeer(this);
        }

        /// <summary>
        /// Called when the overflow area opens or closes.
        /// </summary>
        protected virtual void OnIsOverflowOpened(bool oldValue, bool newValue)
        {
        }

        private static void OnIsOverflowOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadToolBar)d).OnIsOverflowOpened((bool)e.OldValue, (bool)e.NewValue);
        }
    }

    /// <summary>
    /// The area that holds and arranges tool bars in bands; IsLocked keeps them in place.
    /// </summary>
    public class RadToolBarTray : ToolBarTray
    {
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.ToolBarTrayAutomationPeer(this);
        }
    }

    /// <summary>
    /// A separator line between tool bar items.
    /// </summary>
    public class RadToolBarSeparator : Separator
    {
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.ToolBarSeparatorAutomationPeer(this);
        }
    }
}
