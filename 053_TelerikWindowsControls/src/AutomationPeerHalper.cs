/*
 * Raises UI Automation events and property-change notifications for an element, but only when some
 * client is listening and the element already has a peer. The raising helpers ask ListenerExists
 * first, then look the peer up with UIElementAutomationPeer.FromElement, which returns an existing
 * peer rather than creating one. An element that automation has never touched therefore raises
 * nothing.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    internal static class AutomationPeerHalper
    { 
        /// <summary>
        /// Picks the event from the item's current IsSelected value, so call it after the selection
        /// state has changed.
        /// </summary>
        internal static void RaiseAutomationEvent(this AppointmentItem appItem)
        {
            if (appItem.IsSelected)
            {
                appItem.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementAddedToSelection);
            }
            else
            {
                appItem.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection);
            }
        }

        internal static void RaiseAutomationEvent(this FrameworkElement target, params AutomationEvents[] events)
        {
            // Each event is checked on its own, so a listener for one event does not cause the
            // others to be raised.
            foreach (AutomationEvents automationEvent in events)
            {
                if (automationEvent.ListenerExists())
                {
                    AutomationPeer peer = UIElementAutomationPeer.FromElement(target);
                    if (peer != null)
                    {
                        peer.RaiseAutomationEvent(automationEvent);
                    }
                }
            }
        }

        internal static void RaiseAutomationPropertyChanged(this FrameworkElement target,
            AutomationProperty property, object oldValue, object newValue)
        {
            if (AutomationEvents.PropertyChanged.ListenerExists())
            {
                AutomationPeer peer = UIElementAutomationPeer.FromElement(target);
                if (peer != null)
                {
                    peer.RaisePropertyChangedEvent(property, oldValue, newValue);
                }
            }
        }
        internal static bool ListenerExists(this AutomationEvents eventId)
        {
            return AutomationPeer.ListenerExists(eventId);
        }
    }
}
