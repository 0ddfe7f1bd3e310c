/*
 * Exposes a bubbling Activated routed event; internal code calls RaiseActivatedEvent with the
 * activated element, which travels up the tree inside the event arguments to any handler attached
 * to this element or an ancestor.
 */
namespace Telerik.Windows.Controls.RibbonView
{
    using System;
    using System.Windows;

    /// <summary>
    /// KeyTipActivation class.
    /// </summary>
    public class KeyTipActivation : FrameworkElement
    {
        /// <summary>
        /// Identifies the Activated event.
        /// </summary>
        public static readonly RoutedEvent ActivatedEvent = EventManager.RegisterRoutedEvent("Activated", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(KeyTipActivation));

        /// <summary>
        /// Occurs when an element is activated.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Activated
        {
            // Handlers are kept by the routed-event system through AddHandler and RemoveHandler,
            // not in a delegate field.
            add
            {
                this.AddHandler(ActivatedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ActivatedEvent, value);
            }
        }

        internal void RaiseActivatedEvent(UIElement element)
        {
            this.RaiseEvent(new RadRoutedEventArgs(ActivatedEvent, element));
        }
    }
}
