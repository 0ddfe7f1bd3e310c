using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Input.Touch
{
    public static partial class TouchManager
    {
        /// <summary>
        /// Raised when a touch that stayed on an element for <see cref="TapHoldTime"/> without moving beyond the
        /// system drag distance lifts.
        /// </summary>
        public static readonly RoutedEvent TapHoldAndReleaseEvent = Register("TapHoldAndRelease", typeof(EventHandler<TouchEventArgs>));

        private static readonly ConditionalWeakTable<UIElement, TapHoldRecognizer> TapHoldRecognizers = new ConditionalWeakTable<UIElement, TapHoldRecognizer>();

        /// <summary>
        /// How long a touch must stay for a tap and hold.
        /// </summary>
        public static TimeSpan TapHoldTime { get; set; } = TimeSpan.FromMilliseconds(800);

        public static void AddTapHoldAndReleaseEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo)
        {
            TapHoldRecognizer recognizer;
            if (!TapHoldRecognizers.TryGetValue(element, out recognizer))
            {
                TapHoldRecognizers.Add(element, new TapHoldRecognizer(element));
            }

            element.AddHandler(TapHoldAndReleaseEvent, handler, handledEventsToo);
        }

        public static void RemoveTapHoldAndReleaseEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(TapHoldAndReleaseEvent, handler);
        }

        private sealed class TapHoldRecognizer
        {
            private readonly UIElement element;
            private TouchDevice device;
            private Point start;
            private int startTime;
            private bool moved;

            internal TapHoldRecognizer(UIElement element)
            {
                this.element = element;
                element.AddHandler(UIElement.TouchDownEvent, new EventHandler<TouchEventArgs>(this.OnTouchDown), true);
                element.AddHandler(UIElement.TouchMoveEvent, new EventHandler<TouchEventArgs>(this.OnTouchMove), true);
                element.AddHandler(UIElement.TouchUpEvent, new EventHandler<TouchEventArgs>(this.OnTouchUp), true);
            }

            private void OnTouchDown(object sender, TouchEventArgs e)
            {
                if (this.device != null)
                {
                    return;
                }

                this.device = e.TouchDevice;
                this.start = e.GetTouchPoint(this.element).Position;
                this.startTime = e.Timestamp;
                this.moved = false;
            }

            private void OnTouchMove(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                Point position = e.GetTouchPoint(this.element).Position;
                if (Math.Abs(position.X - this.start.X) >= SystemParameters.MinimumHorizontalDragDistance || Math.Abs(position.Y - this.start.Y) >= SystemParameters.MinimumVerticalDragDistance)
                {
                    this.moved = true;
                }
            }

            private void OnTouchUp(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                this.device = null;
                if (!this.moved && e.Timestamp - this.startTime >= TapHoldTime.TotalMilliseconds)
                {
                    this.element.RaiseEvent(new TouchEventArgs(e.TouchDevice, e.Timestamp) { RoutedEvent = TapHoldAndReleaseEvent, Source = this.element });
                }
            }
        }
    }
}
