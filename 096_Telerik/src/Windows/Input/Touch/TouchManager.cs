using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Input.Touch
{
    public delegate void TapEventHandler(object sender, TapEventArgs e);

    /// <summary>
    /// A tap: the release of the left mouse button (or the promoted touch) over an element.
    /// </summary>
    public class TapEventArgs : RoutedEventArgs
    {
        private readonly MouseButtonEventArgs inner;

        internal TapEventArgs(MouseButtonEventArgs inner)
            : base(inner.RoutedEvent, inner.OriginalSource)
        {
            this.inner = inner;
        }

        public new bool Handled
        {
            get { return this.inner.Handled; }
            set { this.inner.Handled = value; }
        }

        public Point GetPosition(IInputElement relativeTo)
        {
            return this.inner.GetPosition(relativeTo);
        }
    }

    /// <summary>
    /// Attaches tap handlers to elements.
    /// </summary>
    public static class TouchManager
    {
        private static readonly ConditionalWeakTable<UIElement, Dictionary<TapEventHandler, MouseButtonEventHandler>> Handlers = new ConditionalWeakTable<UIElement, Dictionary<TapEventHandler, MouseButtonEventHandler>>();

        public static void AddTapEventHandler(UIElement element, TapEventHandler handler, bool handledEventsToo)
        {
            MouseButtonEventHandler wrapper = (s, e) => handler(s, new TapEventArgs(e));
            Handlers.GetOrCreateValue(element)[handler] = wrapper;
            element.AddHandler(UIElement.PreviewMouseLeftButtonUpEvent, wrapper, handledEventsToo);
        }

        public static void RemoveTapEventHandler(UIElement element, TapEventHandler handler)
        {
            Dictionary<TapEventHandler, MouseButtonEventHandler> map;
            MouseButtonEventHandler wrapper;
            if (Handlers.TryGetValue(element, out map) && map.TryGetValue(handler, out wrapper))
            {
                element.RemoveHandler(UIElement.PreviewMouseLeftButtonUpEvent, wrapper);
                map.Remove(handler);
            }
        }
    }
}
