using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Input.Touch
{
    /// <summary>
    /// A step of a pinch: the two touches and how far apart they are against the start of the pinch.
    /// </summary>
    public class PinchEventArgs : TouchEventArgs
    {
        private readonly TouchDevice device1;
        private readonly TouchDevice device2;

        public PinchEventArgs(RoutedEvent routedEvent, TouchDevice device1, TouchDevice device2, int timestamp, double factor)
            : base(device1, timestamp)
        {
            this.RoutedEvent = routedEvent;
            this.device1 = device1;
            this.device2 = device2;
            this.Factor = factor;
        }

        /// <summary>
        /// The distance of the touches divided by their distance when the pinch started: above 1 they spread, below 1 they close.
        /// </summary>
        public double Factor { get; private set; }

        public TouchPoint GetTouchPoint1(IInputElement relativeTo)
        {
            return this.device1.GetTouchPoint(relativeTo);
        }

        public TouchPoint GetTouchPoint2(IInputElement relativeTo)
        {
            return this.device2.GetTouchPoint(relativeTo);
        }
    }

    public static partial class TouchManager
    {
        public static readonly RoutedEvent PinchStartedEvent = Register("PinchStarted", typeof(EventHandler<PinchEventArgs>));
        public static readonly RoutedEvent PinchEvent = Register("Pinch", typeof(EventHandler<PinchEventArgs>));
        public static readonly RoutedEvent PinchFinishedEvent = Register("PinchFinished", typeof(EventHandler<PinchEventArgs>));

        private static readonly ConditionalWeakTable<UIElement, PinchRecognizer> PinchRecognizers = new ConditionalWeakTable<UIElement, PinchRecognizer>();

        public static void AddPinchStartedEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler, bool handledEventsToo = false)
        {
            AddPinchHandler(element, PinchStartedEvent, handler, handledEventsToo);
        }

        public static void RemovePinchStartedEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler)
        {
            element.RemoveHandler(PinchStartedEvent, handler);
        }

        public static void AddPinchEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler, bool handledEventsToo = false)
        {
            AddPinchHandler(element, PinchEvent, handler, handledEventsToo);
        }

        public static void RemovePinchEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler)
        {
            element.RemoveHandler(PinchEvent, handler);
        }

        public static void AddPinchFinishedEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler, bool handledEventsToo = false)
        {
            AddPinchHandler(element, PinchFinishedEvent, handler, handledEventsToo);
        }

        public static void RemovePinchFinishedEventHandler(this UIElement element, EventHandler<PinchEventArgs> handler)
        {
            element.RemoveHandler(PinchFinishedEvent, handler);
        }

        private static void AddPinchHandler(UIElement element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            PinchRecognizers.GetValue(element, e => new PinchRecognizer(e));
            element.AddHandler(routedEvent, handler, handledEventsToo);
        }

        /// <summary>
        /// Turns two touches on an element into a pinch: started when the second touch goes down, a step for each
        /// move of either, finished when one of them lifts.
        /// </summary>
        private sealed class PinchRecognizer
        {
            private readonly UIElement element;
            private readonly List<TouchDevice> devices = new List<TouchDevice>();
            private double startDistance;

            internal PinchRecognizer(UIElement element)
            {
                this.element = element;
                element.AddHandler(UIElement.TouchDownEvent, new EventHandler<TouchEventArgs>(this.OnTouchDown), true);
                element.AddHandler(UIElement.TouchMoveEvent, new EventHandler<TouchEventArgs>(this.OnTouchMove), true);
                element.AddHandler(UIElement.TouchUpEvent, new EventHandler<TouchEventArgs>(this.OnTouchUp), true);
            }

            private void OnTouchDown(object sender, TouchEventArgs e)
            {
                DependencyObject source = e.OriginalSource as DependencyObject;
                if (this.devices.Count >= 2 || this.devices.Contains(e.TouchDevice) || (source != null && IsTouchDisabled(source)))
                {
                    return;
                }

                this.devices.Add(e.TouchDevice);
                if (this.devices.Count == 2)
                {
                    this.startDistance = this.Distance();
                    this.Raise(PinchStartedEvent, e.Timestamp, 1);
                }
            }

            private void OnTouchMove(object sender, TouchEventArgs e)
            {
                if (this.devices.Count == 2 && this.devices.Contains(e.TouchDevice))
                {
                    this.Raise(PinchEvent, e.Timestamp, this.Factor());
                }
            }

            private void OnTouchUp(object sender, TouchEventArgs e)
            {
                if (!this.devices.Contains(e.TouchDevice))
                {
                    return;
                }

                if (this.devices.Count == 2)
                {
                    this.Raise(PinchFinishedEvent, e.Timestamp, this.Factor());
                }

                this.devices.Remove(e.TouchDevice);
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

            private double Distance()
            {
                return (this.devices[0].GetTouchPoint(this.element).Position - this.devices[1].GetTouchPoint(this.element).Position).Length;
            }

            private double Factor()
            {
                return this.startDistance > 0 ? this.Distance() / this.startDistance : 1;
            }

            private void Raise(RoutedEvent routedEvent, int timestamp, double factor)
            {
                this.element.RaiseEvent(new PinchEventArgs(routedEvent, this.devices[0], this.devices[1], timestamp, factor));
            }
        }
    }
}
