using System;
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

        public StylusDevice StylusDevice
        {
            get { return this.inner.StylusDevice; }
        }

        public int TapCount
        {
            get { return this.inner.ClickCount; }
        }

        public Point GetPosition(IInputElement relativeTo)
        {
            return this.inner.GetPosition(relativeTo);
        }

        /// <summary>
        /// The tap as a touch point at its position relative to <paramref name="relativeTo"/>.
        /// </summary>
        public TouchPoint GetTouchPoint(IInputElement relativeTo)
        {
            Point position = this.GetPosition(relativeTo);
            return new TouchPoint(null, position, new Rect(position, new Size()), TouchAction.Up);
        }
    }

    public delegate void SwipeEventHandler(object sender, SwipeEventArgs e);

    public delegate void SwipeInertiaEventHandler(object sender, SwipeInertiaEventArgs e);

    /// <summary>
    /// Whether an element takes part in touch gestures.
    /// </summary>
    public enum TouchMode
    {
        Normal,
        None,

        /// <summary>
        /// Touches that start on the element start no gesture of the manager; the element
        /// handles them itself.
        /// </summary>
        Ignore,

        /// <summary>
        /// The element takes the touches as manipulations of its own (a scroll bar dragged by
        /// touch); the manager starts no gesture there.
        /// </summary>
        OnlyManipulations
    }

    /// <summary>
    /// A step of a swipe: how far the touch moved since the last step.
    /// </summary>
    public class SwipeEventArgs : TouchEventArgs
    {
        public SwipeEventArgs(TouchDevice touchDevice, int timestamp, double horizontalChange, double verticalChange)
            : base(touchDevice, timestamp)
        {
            this.RoutedEvent = TouchManager.SwipeEvent;
            this.HorizontalChange = horizontalChange;
            this.VerticalChange = verticalChange;
        }

        public double HorizontalChange { get; private set; }

        public double VerticalChange { get; private set; }
    }

    /// <summary>
    /// A step of the glide after a swipe.
    /// </summary>
    public class SwipeInertiaEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        public SwipeInertiaEventArgs(object source, double horizontalChange, double verticalChange)
            : base(TouchManager.SwipeInertiaEvent, source)
        {
            this.HorizontalChange = horizontalChange;
            this.VerticalChange = verticalChange;
        }

        public double HorizontalChange { get; private set; }

        public double VerticalChange { get; private set; }

        /// <summary>
        /// Where the glide has come to, relative to the element that was swiped.
        /// </summary>
        public Point Position { get; internal set; }
    }

    /// <summary>
    /// Attaches tap, touch-move and swipe handlers to elements. A swipe starts when a touch moves
    /// further than the system drag distance; when it ends, it glides on with its last speed,
    /// slowing down, as swipe-inertia steps.
    /// </summary>
    public static partial class TouchManager
    {
        private static readonly ConditionalWeakTable<UIElement, Dictionary<TapEventHandler, MouseButtonEventHandler>> Handlers = new ConditionalWeakTable<UIElement, Dictionary<TapEventHandler, MouseButtonEventHandler>>();

        public static void AddTapEventHandler(this UIElement element, TapEventHandler handler, bool handledEventsToo = false)
        {
            MouseButtonEventHandler wrapper = (s, e) => handler(s, new TapEventArgs(e));
            Handlers.GetOrCreateValue(element)[handler] = wrapper;
            element.AddHandler(UIElement.PreviewMouseLeftButtonUpEvent, wrapper, handledEventsToo);
        }

        public static void AddTouchDownEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo)
        {
            element.AddHandler(UIElement.TouchDownEvent, handler, handledEventsToo);
        }

        public static void RemoveTouchDownEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(UIElement.TouchDownEvent, handler);
        }

        public static void AddTouchUpEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo)
        {
            element.AddHandler(UIElement.TouchUpEvent, handler, handledEventsToo);
        }

        public static void RemoveTouchUpEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(UIElement.TouchUpEvent, handler);
        }

        public static void RemoveTapEventHandler(this UIElement element, TapEventHandler handler)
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
