/*
 * Forwards mouse messages that arrive at an overlay window's native handle into WPF as routed
 * events on the element under the point. The constructor subclasses the WPF window's HWND. WndProc
 * treats a message as routed only when its LParam equals a marker value. It then hit-tests the
 * window at the point packed in WParam and hands the first hit-test-visible UIElement to
 * HandleMessage. HandleMessage maps the message to a mouse routed event and tracks the hovered
 * element across calls so it can raise enter and leave. FireEvent then raises the event with
 * bubbling forced on.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using System.Reflection;
namespace ArtOfTest.Common.Surface
{
    class OverlaySurfaceNativeWindow : NativeWindow
    {
        /// <summary>
        /// Marker compared against LParam to tell routed messages apart from all other window
        /// traffic; the point itself travels in WParam.
        /// </summary>
        private static IntPtr TTS_ROUTEDMSG_INTPTR = new IntPtr(0x500);
        /// <summary>
        /// Reflected handle to RoutedEvent's private routing strategy field, looked up once and
        /// shared by every raise in FireEvent.
        /// </summary>
        static FieldInfo RoutingStrategyFieldInfo = typeof(RoutedEvent).GetField("_routingStrategy", BindingFlags.Instance | BindingFlags.NonPublic);
        OverlaySurface _wpfWindow;
        /// <summary>
        /// Element that received the last routed mouse move; the next move compares against it to
        /// decide whether leave and enter must be raised.
        /// </summary>
        UIElement _currentElement;
        /// <summary>
        /// Written by MyHitTestResult during a hit test and read back in WndProc right after, so it
        /// is reset to null before each test.
        /// </summary>
        HitTestResult _hitTestResult;
        HitTestFilterCallback _hitTestFilterCallback;
        HitTestResultCallback _hitTestResultCallback;

        private OverlaySurfaceNativeWindow()
        {
        }

        public OverlaySurfaceNativeWindow(OverlaySurface wpfWindow)
        {
            _wpfWindow = wpfWindow;
            WindowInteropHelper interopHelper = new WindowInteropHelper(_wpfWindow);
            // Subclasses the existing HWND, so the WPF window must already have its handle
            // created; otherwise WindowInteropHelper reports a zero handle.
            this.AssignHandle(interopHelper.Handle);
            
            // Both delegates are built once and reused for every hit test in WndProc.
            _hitTestFilterCallback = new HitTestFilterCallback(MyHitTestFilter);
            _hitTestResultCallback = new HitTestResultCallback(MyHitTestResult);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.LParam == TTS_ROUTEDMSG_INTPTR)
            {
                _hitTestResult = null;

                // The hit test runs synchronously, so _hitTestResult is set, or left null, by the
                // time the call returns.
                VisualTreeHelper.HitTest(
                    _wpfWindow,
                    _hitTestFilterCallback,
                    _hitTestResultCallback,
                    new PointHitTestParameters(
                        new Point(
                            WindowsMessageUtils.GetXLParam(m.WParam),
                            WindowsMessageUtils.GetYLParam(m.WParam))));

                // When the marker is present but no UIElement is hit, control falls out of the
                // method without calling base.WndProc.
                if (_hitTestResult != null &&
                    _hitTestResult.VisualHit != null)
                {
                    UIElement uiElement = _hitTestResult.VisualHit as UIElement;

                    if (uiElement != null)
                    {

                        HandleMessage(m, uiElement);
                        return;
                    }
                }
            }
            else
            {
            	base.WndProc (ref m);
            }
        }

        /// <summary>
        /// Filters Hit Test results from visual hit testing done from within WindowProc.
        /// We are only interested in elements that are actually hit testable (IsHitTestVisible ==
        /// True).
        /// </summary>
        private HitTestFilterBehavior MyHitTestFilter(DependencyObject o)
        {
            if (o is UIElement &&
                (o as UIElement).IsHitTestVisible)
            { 
                return HitTestFilterBehavior.Continue; 
            }

            // ContinueSkipSelf drops only this node, so children of a non-hit-testable container
            // can still be hit.
            return HitTestFilterBehavior.ContinueSkipSelf;
        }

        /// <summary>
        /// Get the hit tested element and store it. We will use it for routed events
        /// in the wndproc.
        /// </summary>
        private HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            _hitTestResult = result;
            // Stopping after the first result keeps the front-most hit, since point hit tests
            // report results from the top of the z-order down.
            return HitTestResultBehavior.Stop;
        }


        private void HandleMessage(
            Message m,
            UIElement uiElement)
        {
            NativeMethods.WindowsMessages message =
                            (NativeMethods.WindowsMessages)m.Msg;

            MouseButton? button = null;
            RoutedEvent routedEvent = null;

            switch (message)
            {
                // This would be where on could pass through keyboard message for example

                case NativeMethods.WindowsMessages.LBUTTONDOWN:
                    button = MouseButton.Left;
                    routedEvent = UIElement.MouseLeftButtonDownEvent;
                    break;

                case NativeMethods.WindowsMessages.LBUTTONUP:
                    button = MouseButton.Left;
                    routedEvent = UIElement.MouseLeftButtonUpEvent;
                    break;

                case NativeMethods.WindowsMessages.LBUTTONDBLCLK:
                    button = MouseButton.Left;
                    routedEvent = System.Windows.Controls.Control.MouseDoubleClickEvent;
                    break;

                case NativeMethods.WindowsMessages.RBUTTONDOWN:
                    button = MouseButton.Right;
                    routedEvent = UIElement.MouseRightButtonDownEvent;
                    break;

                case NativeMethods.WindowsMessages.RBUTTONUP:
                    button = MouseButton.Right;
                    routedEvent = UIElement.MouseRightButtonUpEvent;
                    break;

                case NativeMethods.WindowsMessages.RBUTTONDBCLK:
                    button = MouseButton.Right;
                    routedEvent = System.Windows.Controls.Control.MouseDoubleClickEvent;
                    break;

                case NativeMethods.WindowsMessages.MOUSEMOVE:
                    // On the first move _currentElement is null, so FireEvent's null check skips
                    // the leave raise and only enter fires; button stays null, so plain
                    // MouseEventArgs are built.
                    if (this._currentElement != uiElement)
                    {
                        FireEvent(UIElement.MouseLeaveEvent,
                            button,
                            this._currentElement);

                        FireEvent(UIElement.MouseEnterEvent,
                            button,
                            uiElement);
                    }

                    routedEvent = UIElement.MouseMoveEvent;
                    this._currentElement = uiElement;
                    break;

                    // Any other message is dropped here without raising an event.
                    default:
                    return;
                        
            }

            // Double-clicks of either button raise Control.MouseDoubleClickEvent and differ only
            // by the button carried in the args.
            FireEvent(routedEvent, button, uiElement);
        }

        private static void FireEvent(
            RoutedEvent routedEvent,
            MouseButton? mouseButton,
            UIElement uiElement)
        {
            // A null element or event raises nothing, which covers the leave raise before any
            // element has been hovered.
            if (uiElement != null && routedEvent != null)
            {
                // Mouse enter and leave are registered with Direct routing, so this private field
                // is switched to Bubble for the duration of the raise. That lets handlers on
                // ancestors see events raised on an inner element. The change applies to the
                // shared RoutedEvent object, not just this call.
                RoutingStrategy originalStrategy = routedEvent.RoutingStrategy;
                RoutingStrategyFieldInfo.SetValue(routedEvent, RoutingStrategy.Bubble);

                RoutedEventArgs args;
                if (mouseButton.HasValue)
                {
                    // Timestamp is 0 and the primary mouse device is passed; the button is the
                    // only thing that separates the two argument types.
                    args = new MouseButtonEventArgs(
                        Mouse.PrimaryDevice,
                        0,
                        mouseButton.Value) { RoutedEvent = routedEvent };
                }
                else
                {
                    args = new System.Windows.Input.MouseEventArgs(
                        Mouse.PrimaryDevice,
                        0)
                    { RoutedEvent = routedEvent };
                }

                uiElement.RaiseEvent(args);

                // The original strategy is written back unconditionally, so if a handler throws,
                // the event stays at Bubble.
                RoutingStrategyFieldInfo.SetValue(routedEvent, originalStrategy);
            }
        }
    }
}
