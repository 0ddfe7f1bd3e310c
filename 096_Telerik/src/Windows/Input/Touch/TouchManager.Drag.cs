using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Input.Touch
{
    public static partial class TouchManager
    {
        public static readonly RoutedEvent DragStartedEvent = Register("DragStarted", typeof(EventHandler<TouchEventArgs>));
        public static readonly RoutedEvent DragEvent = Register("Drag", typeof(EventHandler<TouchEventArgs>));
        public static readonly RoutedEvent DragFinishedEvent = Register("DragFinished", typeof(EventHandler<TouchEventArgs>));

        private static readonly ConditionalWeakTable<UIElement, DragRecognizer> DragRecognizers = new ConditionalWeakTable<UIElement, DragRecognizer>();

        public static void AddDragStartedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo = false)
        {
            AddDragHandler(element, DragStartedEvent, handler, handledEventsToo);
        }

        public static void RemoveDragStartedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(DragStartedEvent, handler);
        }

        public static void AddDragEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo = false)
        {
            AddDragHandler(element, DragEvent, handler, handledEventsToo);
        }

        public static void RemoveDragEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(DragEvent, handler);
        }

        public static void AddDragFinishedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo = false)
        {
            AddDragHandler(element, DragFinishedEvent, handler, handledEventsToo);
        }

        public static void RemoveDragFinishedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(DragFinishedEvent, handler);
        }

        /// <summary>
        /// Makes a drag on the element start only after the touch has been held for TapHoldTime:
        /// at once then (TapAndHold), or once it then moves beyond the drag distance (TapHoldAndMove).
        /// </summary>
        public static void SetDragStartTrigger(UIElement element, TouchDragStartTrigger trigger)
        {
            DragRecognizers.GetValue(element, e => new DragRecognizer(e)).Trigger = trigger;
        }

        private static void AddDragHandler(UIElement element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            DragRecognizers.GetValue(element, e => new DragRecognizer(e));
            element.AddHandler(routedEvent, handler, handledEventsToo);
        }

        /// <summary>
        /// Turns a touch on an element into a drag: started once the touch has moved beyond the
        /// system drag distance, a step for each move, finished when it lifts.
        /// </summary>
        private sealed class DragRecognizer
        {
            private readonly UIElement element;
            private TouchDevice device;
            private Point start;
            private bool isDragging;
            private int downTimestamp;

            internal TouchDragStartTrigger? Trigger { get; set; }

            internal DragRecognizer(UIElement element)
            {
                this.element = element;
                element.AddHandler(UIElement.TouchDownEvent, new EventHandler<TouchEventArgs>(this.OnTouchDown), true);
                element.AddHandler(UIElement.TouchMoveEvent, new EventHandler<TouchEventArgs>(this.OnTouchMove), true);
                element.AddHandler(UIElement.TouchUpEvent, new EventHandler<TouchEventArgs>(this.OnTouchUp), true);
            }

            private void OnTouchDown(object sender, TouchEventArgs e)
            {
                if (this.device == null)
                {
                    this.device = e.TouchDevice;
                    this.start = e.GetTouchPoint(this.element).Position;
                    this.downTimestamp = e.Timestamp;
                    this.isDragging = false;
                }
            }

            private void OnTouchMove(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                if (!this.isDragging)
                {
                    if (this.Trigger.HasValue && TimeSpan.FromMilliseconds(e.Timestamp - this.downTimestamp) < TapHoldTime)
                    {
                        return;
                    }

                    Point position = e.GetTouchPoint(this.element).Position;
                    if (this.Trigger != TouchDragStartTrigger.TapAndHold && Math.Abs(position.X - this.start.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(position.Y - this.start.Y) < SystemParameters.MinimumVerticalDragDistance)
                    {
                        return;
                    }

                    this.isDragging = true;
                    this.Raise(DragStartedEvent, e);
                }

                this.Raise(DragEvent, e);
            }

            private void OnTouchUp(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                if (this.isDragging)
                {
                    this.Raise(DragFinishedEvent, e);
                }

                this.device = null;
                this.isDragging = false;
            }

            private void Raise(RoutedEvent routedEvent, TouchEventArgs e)
            {
                this.element.RaiseEvent(new TouchEventArgs(this.device, e.Timestamp) { RoutedEvent = routedEvent, Source = this.element });
            }
        }
    }

    /// <summary>
    /// What starts a touch drag on an element that sets one (TouchManager.SetDragStartTrigger).
    /// </summary>
    public enum TouchDragStartTrigger
    {
        TapAndHold,
        TapHoldAndMove
    }
}
