/*
 * Takes over the native window procedure of an OverlaySurface so that custom messages become WPF
 * mouse events. A message whose LParam equals the ROUTEDMSG marker carries a point in WParam.
 * WndProc hit-tests the surface at that point and keeps the first hit-test-visible UIElement, and
 * HandleMessage maps the message code to a routed mouse event. FireEvent raises that event on the
 * element with bubble routing forced for the duration, through reflection on RoutedEvent's private
 * routing field. _currentElement carries over between messages, so a move from one element to
 * another produces leave and enter events.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common.Win32;
using System.Windows;
using System.Windows.Interop;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;

namespace ArtOfTest.Common.Surface
{
    internal class OverlaySurfaceNativeWindow : NativeWindow
    {
        /// <summary>
        /// Kept private so that an instance is only made around an existing OverlaySurface.
        /// </summary>
        private OverlaySurfaceNativeWindow()
        {
        }

        public OverlaySurfaceNativeWindow(OverlaySurface wpfWindow)
        {
            _wpfWindow = wpfWindow;
            // AssignHandle subclasses the window the interop helper reports, and its Handle is
            // zero until the WPF window has a native window, so construct this after that exists.
            WindowInteropHelper interopHelper = new WindowInteropHelper(_wpfWindow);
            AssignHandle(interopHelper.Handle);
            // The callbacks are built once here and reused for every routed message rather than
            // per hit test.
            _hitTestFilterCallback = new HitTestFilterCallback(MyHitTestFilter);
            _hitTestResultCallback = new HitTestResultCallback(MyHitTestResult);
        }

        protected override void WndProc(ref Message m)
        {
            // Marked messages are handled here and never reach base.WndProc; all other messages go
            // through the normal procedure.
            if (m.LParam == OverlaySurfaceNativeWindow.TTS_ROUTEDMSG_INTPTR)
            {
                // Returns hit test result back in the _hitTestResult member
                _hitTestResult = null;
                // The hit test fills _hitTestResult through MyHitTestResult, which is why the
                // field is cleared first: a miss must not leave the previous message's element
                // behind.
                VisualTreeHelper.HitTest(_wpfWindow, _hitTestFilterCallback, _hitTestResultCallback,
                    new PointHitTestParameters(new Point(WindowsMessageUtils.GetXLParam(m.WParam), WindowsMessageUtils.GetYLParam(m.WParam))));

                if (_hitTestResult != null && _hitTestResult.VisualHit != null)
                {
                    if (_hitTestResult.VisualHit is UIElement)
                    {
                        HandleMessage(m, ((UIElement)_hitTestResult.VisualHit));
                    }
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        HitTestFilterBehavior MyHitTestFilter(System.Windows.DependencyObject o)
        {
            // Elements that cannot receive hits are skipped, but their children are still visited;
            // nodes that are not UIElements are treated the same way.
            if (o is System.Windows.UIElement && ((o as System.Windows.UIElement).IsHitTestVisible == true))
            {
                return HitTestFilterBehavior.Continue;
            }
            return HitTestFilterBehavior.ContinueSkipSelf;
        }

        HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            _hitTestResult = result;
            // Stopping at the first result keeps only the topmost hit, since WPF reports hits from
            // front to back.
            return HitTestResultBehavior.Stop;
        }

        private void HandleMessage(Message m, UIElement uiElement)
        {
            // Only m.Msg picks the event here; the point in WParam was already used for the hit
            // test.
            NativeMethods.WindowsMessages message = (NativeMethods.WindowsMessages)m.Msg;

            MouseButton? mouseButton = null;
            RoutedEvent routedEvent;
            switch (message)
            {
                default:    
                    // Ignore all other messages.
                    return;

                #region Handle Mouse events

                // On a move to a different element, leave is raised on the old element before
                // enter on the new one. On the first move _currentElement is null and FireEvent
                // skips the leave. Example: moving from a button to a label raises MouseLeave on
                // the button, MouseEnter on the label, then MouseMove on the label.
                case (NativeMethods.WindowsMessages)ROUTED_MOUSEMOVE:
                    if (_currentElement != uiElement)
                    {
                        FireEvent(UIElement.MouseLeaveEvent, null, _currentElement);
                        FireEvent(UIElement.MouseEnterEvent, null, uiElement);
                    }
                    routedEvent = UIElement.MouseMoveEvent;
                    _currentElement = uiElement;
                    break;

                case NativeMethods.WindowsMessages.WM_LBUTTONDOWN:
                    mouseButton = MouseButton.Left;
                    routedEvent = UIElement.MouseLeftButtonDownEvent;
                    break;

                case NativeMethods.WindowsMessages.WM_LBUTTONUP:
                    mouseButton = MouseButton.Left;
                    routedEvent = UIElement.MouseLeftButtonUpEvent;
                    break;

                case NativeMethods.WindowsMessages.WM_LBUTTONDBLCLK:
                    mouseButton = MouseButton.Left;
                    // A double click of either button maps to Control.MouseDoubleClickEvent; the
                    // button is kept in the event args.
                    routedEvent = System.Windows.Controls.Control.MouseDoubleClickEvent;
                    break;

                case NativeMethods.WindowsMessages.WM_RBUTTONDOWN:
                    mouseButton = MouseButton.Right;
                    routedEvent = UIElement.MouseRightButtonDownEvent;
                    break;

                case NativeMethods.WindowsMessages.WM_RBUTTONUP:
                    mouseButton = MouseButton.Right;
                    routedEvent = UIElement.MouseRightButtonUpEvent;
                    break;

                case NativeMethods.WindowsMessages.WM_RBUTTONDBLCLK:
                    mouseButton = MouseButton.Right;
                    routedEvent = System.Windows.Controls.Control.MouseDoubleClickEvent;
                    break;
                #endregion
            }

            // Every case that reaches this line has set routedEvent, because the default case
            // returns first.
            FireEvent(routedEvent, mouseButton, uiElement);
        }

        /// <summary>
        /// Does nothing when either the element or the event is null. Button events get
        /// MouseButtonEventArgs, and moves, enters and leaves get MouseEventArgs, both on the
        /// primary mouse device with timestamp 0.
        /// </summary>
        private static void FireEvent(RoutedEvent routedEvent, MouseButton? mouseButton, UIElement uiElement)
        {
            if (uiElement != null && routedEvent != null)
            {
                // The strategy is read before it is changed so the exact value can be put back
                // after RaiseEvent.
                RoutingStrategy originalStrategy = routedEvent.RoutingStrategy;

                // Temporarily switch the event to bubble routing.
                RoutingStrategyFieldInfo.SetValue(routedEvent, RoutingStrategy.Bubble);

                RoutedEventArgs args;
                if (mouseButton != null)
                {
                    args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, mouseButton.Value);
                    args.RoutedEvent = routedEvent;
                }
                else
                {
                    args = new System.Windows.Input.MouseEventArgs(Mouse.PrimaryDevice, 0);
                    args.RoutedEvent = routedEvent;
                }
                // RaiseEvent runs the handlers synchronously, so the forced bubble routing applies
                // to all of them before it is restored.
                uiElement.RaiseEvent(args);

                // Restore to its original routing.  This avoids an exception on the following
                // call to AddHandler.
                RoutingStrategyFieldInfo.SetValue(routedEvent, originalStrategy);
            }
        }
        private const int ROUTEDMSG = 1280;
        /// <summary>
        /// Message code that marks a routed mouse move; the other handled codes are the standard
        /// button messages.
        /// </summary>
        private const int ROUTED_MOUSEMOVE = 1281;
        private static IntPtr TTS_ROUTEDMSG_INTPTR = new IntPtr(ROUTEDMSG);
        /// <summary>
        /// Looked up once by name; FireEvent writes through it twice for each event it raises.
        /// </summary>
        private static FieldInfo RoutingStrategyFieldInfo = typeof(RoutedEvent).GetField("_routingStrategy", BindingFlags.Instance | BindingFlags.NonPublic);
        private OverlaySurface _wpfWindow;
        /// <summary>
        /// Element that last received a routed mouse move; null until the first one.
        /// </summary>
        private UIElement _currentElement;
        HitTestResult _hitTestResult;
        HitTestFilterCallback _hitTestFilterCallback;
        HitTestResultCallback _hitTestResultCallback;
    }
}
