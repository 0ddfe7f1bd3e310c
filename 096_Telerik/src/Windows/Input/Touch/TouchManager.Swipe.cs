using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Input.Touch
{
    public static partial class TouchManager
    {
        public static readonly RoutedEvent SwipeStartedEvent = Register("SwipeStarted", typeof(EventHandler<TouchEventArgs>));
        public static readonly RoutedEvent SwipeEvent = Register("Swipe", typeof(SwipeEventHandler));
        public static readonly RoutedEvent SwipeFinishedEvent = Register("SwipeFinished", typeof(EventHandler<TouchEventArgs>));
        public static readonly RoutedEvent SwipeInertiaStartedEvent = Register("SwipeInertiaStarted", typeof(EventHandler<RadRoutedEventArgs>));
        public static readonly RoutedEvent SwipeInertiaEvent = Register("SwipeInertia", typeof(SwipeInertiaEventHandler));
        public static readonly RoutedEvent SwipeInertiaFinishedEvent = Register("SwipeInertiaFinished", typeof(EventHandler<RadRoutedEventArgs>));

        public static readonly DependencyProperty TouchModeProperty =
            DependencyProperty.RegisterAttached("TouchMode", typeof(TouchMode), typeof(TouchManager), new PropertyMetadata(TouchMode.Normal));

        private static readonly ConditionalWeakTable<UIElement, SwipeRecognizer> Recognizers = new ConditionalWeakTable<UIElement, SwipeRecognizer>();

        public static TouchMode GetTouchMode(DependencyObject element)
        {
            return (TouchMode)element.GetValue(TouchModeProperty);
        }

        public static void SetTouchMode(DependencyObject element, TouchMode value)
        {
            element.SetValue(TouchModeProperty, value);
        }

        /// <summary>
        /// Whether the input comes from a touch screen (not a mouse or pen).
        /// </summary>
        public static bool IsTouchInput(StylusDevice stylusDevice, UIElement sender, UIElement originalSource)
        {
            return stylusDevice != null && stylusDevice.TabletDevice != null && stylusDevice.TabletDevice.Type == TabletDeviceType.Touch;
        }

        public static void AddTouchMoveEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo)
        {
            element.AddHandler(UIElement.TouchMoveEvent, handler, handledEventsToo);
        }

        public static void RemoveTouchMoveEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(UIElement.TouchMoveEvent, handler);
        }

        public static void AddSwipeStartedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeStartedEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeStartedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(SwipeStartedEvent, handler);
        }

        public static void AddSwipeEventHandler(this UIElement element, SwipeEventHandler handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeEventHandler(this UIElement element, SwipeEventHandler handler)
        {
            element.RemoveHandler(SwipeEvent, handler);
        }

        public static void AddSwipeFinishedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeFinishedEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeFinishedEventHandler(this UIElement element, EventHandler<TouchEventArgs> handler)
        {
            element.RemoveHandler(SwipeFinishedEvent, handler);
        }

        public static void AddSwipeInertiaStartedEventHandler(this UIElement element, EventHandler<RadRoutedEventArgs> handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeInertiaStartedEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeInertiaStartedEventHandler(this UIElement element, EventHandler<RadRoutedEventArgs> handler)
        {
            element.RemoveHandler(SwipeInertiaStartedEvent, handler);
        }

        public static void AddSwipeInertiaEventHandler(this UIElement element, SwipeInertiaEventHandler handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeInertiaEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeInertiaEventHandler(this UIElement element, SwipeInertiaEventHandler handler)
        {
            element.RemoveHandler(SwipeInertiaEvent, handler);
        }

        public static void AddSwipeInertiaFinishedEventHandler(this UIElement element, EventHandler<RadRoutedEventArgs> handler, bool handledEventsToo = false)
        {
            AddSwipeHandler(element, SwipeInertiaFinishedEvent, handler, handledEventsToo);
        }

        public static void RemoveSwipeInertiaFinishedEventHandler(this UIElement element, EventHandler<RadRoutedEventArgs> handler)
        {
            element.RemoveHandler(SwipeInertiaFinishedEvent, handler);
        }

        private static void AddSwipeHandler(UIElement element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            SwipeRecognizer recognizer;
            if (!Recognizers.TryGetValue(element, out recognizer))
            {
                Recognizers.Add(element, new SwipeRecognizer(element));
            }
            element.AddHandler(routedEvent, handler, handledEventsToo);
        }

        private static RoutedEvent Register(string name, Type handlerType)
        {
            return EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, handlerType, typeof(TouchManager));
        }

        /// <summary>
        /// Turns the touches on an element into swipes: started once the touch has moved beyond the
        /// system drag distance, a step for each move, finished when it lifts, then a glide that
        /// loses a tenth of its speed each frame.
        /// </summary>
        private sealed class SwipeRecognizer
        {
            private const double Friction = 0.9;
            private const double MinimumSpeed = 0.05;

            private readonly UIElement element;
            private TouchDevice device;
            private Point start;
            private Point last;
            private int lastTime;
            private bool isSwiping;
            private Vector velocity;
            private DispatcherTimer inertiaTimer;

            internal SwipeRecognizer(UIElement element)
            {
                this.element = element;
                element.AddHandler(UIElement.TouchDownEvent, new EventHandler<TouchEventArgs>(this.OnTouchDown), true);
                element.AddHandler(UIElement.TouchMoveEvent, new EventHandler<TouchEventArgs>(this.OnTouchMove), true);
                element.AddHandler(UIElement.TouchUpEvent, new EventHandler<TouchEventArgs>(this.OnTouchUp), true);
            }

            private void OnTouchDown(object sender, TouchEventArgs e)
            {
                DependencyObject source = e.OriginalSource as DependencyObject;
                if (this.device != null || (source != null && IsTouchDisabled(source)))
                {
                    return;
                }

                this.StopInertia();
                this.device = e.TouchDevice;
                this.start = this.last = e.GetTouchPoint(this.element).Position;
                this.lastTime = e.Timestamp;
                this.isSwiping = false;
            }

            private void OnTouchMove(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                Point position = e.GetTouchPoint(this.element).Position;
                if (!this.isSwiping)
                {
                    if (Math.Abs(position.X - this.start.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(position.Y - this.start.Y) < SystemParameters.MinimumVerticalDragDistance)
                    {
                        return;
                    }

                    this.isSwiping = true;
                    this.element.CaptureTouch(this.device);
                    this.Raise(new TouchEventArgs(this.device, e.Timestamp) { RoutedEvent = SwipeStartedEvent });
                }

                Vector change = position - this.last;
                int elapsed = Math.Max(1, e.Timestamp - this.lastTime);
                this.velocity = change / elapsed;
                this.last = position;
                this.lastTime = e.Timestamp;
                this.Raise(new SwipeEventArgs(this.device, e.Timestamp, change.X, change.Y));
            }

            private void OnTouchUp(object sender, TouchEventArgs e)
            {
                if (e.TouchDevice != this.device)
                {
                    return;
                }

                bool wasSwiping = this.isSwiping;
                this.element.ReleaseTouchCapture(this.device);
                if (wasSwiping)
                {
                    this.Raise(new TouchEventArgs(this.device, e.Timestamp) { RoutedEvent = SwipeFinishedEvent });
                }
                this.device = null;
                this.isSwiping = false;

                if (wasSwiping && this.velocity.Length > MinimumSpeed)
                {
                    this.StartInertia();
                }
            }

            private void StartInertia()
            {
                this.element.RaiseEvent(new RadRoutedEventArgs(SwipeInertiaStartedEvent, this.element));
                this.inertiaTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(16), DispatcherPriority.Render, this.OnInertiaTick, this.element.Dispatcher);
                this.inertiaTimer.Start();
            }

            private void OnInertiaTick(object sender, EventArgs e)
            {
                Vector step = this.velocity * 16;
                this.last += step;
                this.element.RaiseEvent(new SwipeInertiaEventArgs(this.element, step.X, step.Y) { Position = this.last });
                this.velocity *= Friction;
                if (this.velocity.Length <= MinimumSpeed)
                {
                    this.StopInertia();
                }
            }

            private void StopInertia()
            {
                if (this.inertiaTimer != null)
                {
                    this.inertiaTimer.Stop();
                    this.inertiaTimer = null;
                    this.element.RaiseEvent(new RadRoutedEventArgs(SwipeInertiaFinishedEvent, this.element));
                }
            }

            private void Raise(TouchEventArgs args)
            {
                args.Source = this.element;
                this.element.RaiseEvent(args);
            }

            private static bool IsTouchDisabled(DependencyObject element)
            {
                for (DependencyObject current = element; current != null; current = current.ParentOfType<DependencyObject>())
                {
                    if (GetTouchMode(current) != TouchMode.Normal)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
