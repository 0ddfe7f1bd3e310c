/*
 * Peer for the schedule view header that reports the Group control type and takes all other
 * automation answers from FrameworkElementAutomationPeer.
 */
using System.Windows;
using System.Windows.Automation.Peers;


namespace Telerik.Windows.Automation.Peers
{
    public class ScheduleViewHeaderAutomationPeer : FrameworkElementAutomationPeer
    {
        public ScheduleViewHeaderAutomationPeer(FrameworkElement owner) : base(owner) { }

    
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }
    }
}
