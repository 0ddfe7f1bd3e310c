/*
 * Wraps one WPF top-level window, given by its handle, for automation: it finds the window's root
 * visual, watches its UI thread for new and destroyed windows, and answers hit-test, coordinate,
 * focus and popup queries. InitializeWatcher installs a WindowHandleWatcher whose create and
 * destroy callbacks are filtered here and raised again as WindowOpened and WindowDestroyed;
 * ClearWatcher detaches and stops it. Most queries marshal their work onto the owning element's
 * dispatcher and block for the result, so callers may run on any thread. _alreadyOpened is shared
 * between thread-pool callbacks and guarded by its own lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.Structures;
using ArtOfTest.WebAii.Wpf;
using Timer = System.Windows.Threading.DispatcherTimer;

namespace Telerik.TestingFramework.XamlExtension
{
    class TechSpecific
    {
        /// <summary>
        /// Default wait for dispatcher calls: 600000 ms, which is ten minutes.
        /// </summary>
        internal const int DEFAULT_UI_WAIT_TIME_MS = 600000;
        #region Events

        public event Action<IntPtr, string> WindowOpened;
        public event Action<IntPtr> WindowDestroyed;

        #endregion Events

        #region Construstors

        /// <summary>
        /// _rootVisual stays null when the handle has no HwndSource in this process, for example a
        /// window that is not WPF; GetFocusedElement then returns null.
        /// </summary>
        public TechSpecific(IntPtr hwnd)
        {
            _rootHwnd = hwnd;
            var source = HwndSource.FromHwnd(_rootHwnd);
            if (source != null)
            {
                _rootVisual = source.RootVisual as UIElement;
            }
        }
        #endregion Construstors

        #region Public functions

        /// <summary>
        /// The watcher's constructor already installs its hook, so the StartWatch call here adds
        /// nothing. Call ClearWatcher before calling this again, or the first watcher keeps running
        /// with these handlers attached.
        /// </summary>
        public void InitializeWatcher()
        {
            _watcher = new WindowHandleWatcher(_rootHwnd);
            _watcher.WindowCreated += OnWatcherWindowCreated;
            _watcher.WindowDestroyed += OnWatcherWindowDestroyed;
            _watcher.StartWatch();
        }

        public void ClearWatcher()
        {
            if (_watcher != null) {
                _watcher.WindowCreated -= OnWatcherWindowCreated;
                _watcher.WindowDestroyed -= OnWatcherWindowDestroyed;
                _watcher.EndWatch();
                _watcher = null;
            }
        }
        #endregion Public functions

        #region Private functions

        private void OnWatcherWindowDestroyed(IntPtr handle)
        {
            OnWindowClosed(handle);
            return;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Popup-styled windows that belong to the recorder, by their
        /// own caption or an owner's, are ignored. Only WPF windows, whose class names start with
        /// HwndWrapper, go further.
        /// </summary>
        private void OnWatcherWindowCreated(IntPtr handle)
        {
            uint style = NativeMethods.User32.GetWindowLong(handle, (int)WindowLongFlags.GWL_STYLE);
            uint popupStyle = style & (uint)WindowStyleFlags.WS_POPUP;
            if (popupStyle !=0 )
            {
                if (IsRecorderWindow(handle))
                    return;
            }
            string className = WindowUtils.GetWindowClassName(handle);
            if (className.StartsWith("HwndWrapper"))
            {
                bool newWindow = false;
                // The set lets each handle be reported at most once, even if creation fires again
                // for it. Entries are never removed, not even on destroy.
                lock (_alreadyOpened)
                {
                    if (!_alreadyOpened.Contains(handle))
                    {
                        newWindow = true;
                        _alreadyOpened.Add(handle);
                    }
                }
                if (newWindow)
                {
                    // The HwndSource may not exist yet at creation time, so this polls: i runs
                    // from 0 through 10, giving 11 tries 200 ms apart, about 2 seconds, and then
                    // gives up without reporting.
                    ThreadPool.QueueUserWorkItem(delegate(object state)
                    {
                        IntPtr window = (IntPtr)state;
                        int i = 0;
                        while (i <= 10)
                        {
                            if (HwndSource.FromHwnd(window) != null)
                            {
                                var window1 = HwndSource.FromHwnd(window).RootVisual as FrameworkElement;
                                // Stops without reporting when the root is not a FrameworkElement
                                // or its Tag is the exclusion marker; a missing Tag is reported as
                                // "0".
                                if (window1 == null) break;
                                
                                string tag = GetTag(window1) as string;
                                if (string.Equals("TestStudio.Exclude", tag)) break;

                                OnWindowOpened(window, tag ?? "0");
                                return;
                            }
                            i++;
                            Thread.Sleep(200);
                        }
                    }, handle);
                }
            }
        }

        /// <summary>
        /// Reads Tag directly on the UI thread. Otherwise it queues the read with BeginInvoke and
        /// blocks until the UI thread has run it.
        /// </summary>
        private object GetTag(FrameworkElement fe)
        {
            if (fe.Dispatcher.CheckAccess())
                return fe.Tag;
            AutoResetEvent signal = new AutoResetEvent(false);
            Object tag = null; ;
            fe.Dispatcher.BeginInvoke(new Action(() =>
            {
                tag = fe.Tag;
                signal.Set();
            }));
            signal.WaitOne();
            return tag;
        }

        private void OnWindowOpened(IntPtr win, string tag)
        {
            if (WindowOpened != null)
                WindowOpened(win, tag);
        }

        private void OnWindowClosed(IntPtr win)
        {
            if (WindowDestroyed != null)
                WindowDestroyed(win);
        }

        #endregion Private functions

        #region Internal functions

        internal void MarkReadyForAutomation()
        {
        }

        /// <summary>
        /// p is taken relative to _rootVisual. For another context it is converted through screen
        /// coordinates into that context's space, with each conversion run on the owning
        /// dispatcher. HitTest then collects every visual under the point, topmost first; an entry
        /// is null where the hit visual is not a UIElement.
        /// </summary>
        internal IEnumerable<UIElement> FindElementsUnderPoint(Point p, UIElement context = null)
        {
            var hits = new List<UIElement>();
            if (context == null)
                context = _rootVisual;
            if (context != _rootVisual) {
                if (_rootVisual.Dispatcher.CheckAccess())
                    p = _rootVisual.PointToScreen(p);
                else
                    _rootVisual.Dispatcher.Invoke(new Action(() => { p = _rootVisual.PointToScreen(p); }));
                if (context.Dispatcher.CheckAccess())
                    p = context.PointFromScreen(p);
                else {
                    context.Dispatcher.Invoke(new Action(() =>
                    {
                        p = context.PointFromScreen(p);
                    }));
                }
            }
            if (context.Dispatcher.CheckAccess()) {
                VisualTreeHelper.HitTest(context, null, res => {
                  hits.Add(res.VisualHit as UIElement);
                  return HitTestResultBehavior.Continue;
                }, new PointHitTestParameters(p));                        
            } else
                context.Dispatcher.Invoke(new Action(() =>
                {
                    VisualTreeHelper.HitTest(context, null, res =>
                    {
                        hits.Add(res.VisualHit as UIElement);
                        return HitTestResultBehavior.Continue;
                    }, new PointHitTestParameters(p));
                }));
            return hits;
        }

        internal FrameworkElement EnsureRoot()
        {
            return (FrameworkElement)_rootVisual;
        }

        /// <summary>
        /// The element of this window that has the keyboard focus; null when none has.
        /// </summary>
        internal FrameworkElement GetFocusedElement()
        {
            // Keyboard.FocusedElement is read on the root's dispatcher; a focused element that is
            // not a FrameworkElement also yields null.
            FrameworkElement root = EnsureRoot();
            if (root == null)
            {
                return null;
            }
            return DispatcherInvoke(root.Dispatcher, new Func<object>(() => System.Windows.Input.Keyboard.FocusedElement)) as FrameworkElement;
        }

        internal bool IsDetachedFromRootVisual(FrameworkElement fe)
        {
          return true;
        }

        /// <summary>
        /// On the dispatcher's own thread, runs call directly and returns any exception as the
        /// result instead of throwing. From other threads, it invokes itself on that dispatcher
        /// with the timeout, so the second pass takes the direct branch.
        /// </summary>
        private object PerformDispatcherTimeoutInvoke(Dispatcher dispatcher, TimeSpan timeout, Delegate call, object[] args)
        {
          object result;
          if (dispatcher.CheckAccess()) {
            try {
              result = call.DynamicInvoke(args);
            }
            catch (Exception e) {
              result = e;
            }
          }
          else {
            result = dispatcher.Invoke(DispatcherPriority.Normal, timeout,  new Func<Dispatcher, TimeSpan, Delegate, object[], object>(PerformDispatcherTimeoutInvoke), dispatcher, timeout, call, args);
          }
          return result;
        }

        internal object DispatcherTimeoutInvoke(Dispatcher dispatcher, TimeSpan timeout, Delegate call, object[] args = null)
        {
          Dispatcher disp = dispatcher != null ? dispatcher : Application.Current.Dispatcher;
          var res = PerformDispatcherTimeoutInvoke(disp, timeout, call, args);
          // DynamicInvoke wraps errors in TargetInvocationException, so the inner exception is
          // rethrown here; any other returned exception is thrown as is. A call whose real result
          // is an Exception object is therefore thrown too.
          if ((res is TargetInvocationException) && ((Exception)res).InnerException != null) {
            throw ((Exception)res).InnerException;
          }
          if (res is Exception) {
            throw (Exception)res;
          }
          return res;
        }

        //executes a method declared in the recorder
        private object PerformDispatcherInvoke(Dispatcher dispatcher, int timeout, Delegate call, object[] args)
        {
            object result;
            if (dispatcher.CheckAccess())
            {
                try
                {
                    result = call.DynamicInvoke(args);
                }
                catch (Exception e)
                {
                    result = e;
                }
            }
            else
            {
              result = dispatcher.Invoke(new Func<Dispatcher, int, Delegate, object[], object>(PerformDispatcherInvoke), TimeSpan.FromMilliseconds(timeout), new object[] { dispatcher, timeout, call, args });
            }
            return result;
        }
        //executes a method declared in the recorder
        internal object DispatcherInvoke(Dispatcher dispatcher, int timeout, Delegate call, object[] args = null)
        {
            // Handles results the same way as DispatcherTimeoutInvoke, with the timeout in
            // milliseconds; a null dispatcher falls back to the application's.
            Dispatcher disp = dispatcher != null ? dispatcher : Application.Current.Dispatcher;
            var res = PerformDispatcherInvoke(disp, timeout, call, args);
            if ((res is TargetInvocationException) && ((Exception)res).InnerException != null) {
                throw ((Exception)res).InnerException;
            }
            if (res is Exception) {
                throw (Exception)res;
            }
            return res;
        }
        //executes a method declared in the recorder
        internal object DispatcherInvoke(Dispatcher dispatcher, Delegate call, object[] args = null)
        {
          return DispatcherInvoke(dispatcher, DEFAULT_UI_WAIT_TIME_MS, call, args);
        }

        /// <summary>
        /// Returns null for anything that is not a DependencyObject; a DependencyObject with no
        /// dispatcher gets the application's.
        /// </summary>
        internal Dispatcher GetDispatcher(object obj)
        {
            Dispatcher result = null;
            if (obj is DependencyObject)
            {
                result = (obj as DependencyObject).Dispatcher;
                if (result == null) {
                    result = Application.Current.Dispatcher;
                }
            }
            return result;
        }

        //taking into account the dpi the application is running at
        private double GetScreenScaleFromDeviceCaps()
        {

            // Ratio of DESKTOPVERTRES to VERTRES for this window's device context: 2160 over 1440
            // gives 1.5, and the ratio is 1.0 when the two agree.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(_rootHwnd)) {
                IntPtr desktop = g.GetHdc();
                int logicalScreenHeight = NativeMethods.Gdi32.GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
                int physicalScreenHeight = NativeMethods.Gdi32.GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES);

                float screenScalingFactor = (float)physicalScreenHeight / (float)logicalScreenHeight;
                g.ReleaseHdc(desktop);
                return screenScalingFactor;
            }
        }

        /// <summary>
        /// The element's screen corners are scaled by the device factor, and Min and Max then order
        /// them, so mirrored or flipped transforms still give a positive width and height. Example:
        /// a 100×50 element at screen (10,20) with factor 1.5 gives (15,30,150,75).
        /// </summary>
        internal Rect OffsetRectangleToWindow(FrameworkElement element, Rect elementRect)
        {
            Point point = new Point(0, 0);
            Point point1 = new Point(element.ActualWidth, element.ActualHeight);
            point = element.PointToScreen(point);
            point1 = element.PointToScreen(point1);
            var dpi = GetScreenScaleFromDeviceCaps();
            point.X = point.X * dpi;
            point.Y = point.Y * dpi; 
            point1.X = point1.X * dpi;
            point1.Y = point1.Y * dpi;
            double left = Math.Min(point.X, point1.X);
            double right = Math.Max(point.X, point1.X);
            double top = Math.Min(point.Y, point1.Y);
            double bottom = Math.Max(point.Y, point1.Y);
            Rect result = new Rect(left, top, right - left, bottom - top);
            return result;
        }

        internal Popup CreateAdorner()
        {
            var result = new Popup();
            result.AllowsTransparency = true;
            return result;
        }
        //gets all popups active in the application
        internal IList<FrameworkElement> GetPopups()
        {
            // Returns null when there is no Application or no source list; otherwise it returns a
            // list, which may be empty.
            var popups = new List<FrameworkElement>();
            Visual mainWindow = null;
            if (Application.Current == null)
                return null;
            if (PresentationSource.CurrentSources == null)
                return null;
            var filteredPopups = new List<FrameworkElement>();
            // Each source's root is collected on its own dispatcher, skipping recorder windows and
            // handles that are no longer valid windows.
            foreach (var source in PresentationSource.CurrentSources.OfType<PresentationSource>())
            {
                if (source != null && !source.IsDisposed
                    && source.Dispatcher != null)
                {
                    DispatcherInvoke(source.Dispatcher,
                            new Action(() =>
                            {
                                var hsource = source as HwndSource;
                                if (hsource != null && IsRecorderWindow(hsource.Handle)) return;
                                if (hsource != null && !NativeMethods.User32.IsWindow(hsource.Handle)) return;
                                if (source?.RootVisual != null && 
                                  source.RootVisual is FrameworkElement) {
                                  filteredPopups.Add((FrameworkElement)source.RootVisual);
                                }
                            }));
                }
            }
            // The UI thread is taken from the last collected root's dispatcher, and only roots on
            // that same thread count. The main window is read only when that thread is the
            // application's; on other threads no root is excluded as the main window.
            int uiThreadId = -1;
            if (filteredPopups.Count > 0)
            {
                var dispatcher = filteredPopups.LastOrDefault().Dispatcher;
                uiThreadId = dispatcher.Thread.ManagedThreadId;
                if (Application.Current.Dispatcher == dispatcher)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        mainWindow = Application.Current.MainWindow;
                    }));
                }
            }
            foreach (var popup in filteredPopups)
            {
                bool res;
                if (!popup.Dispatcher.CheckAccess())
                {
                    res = false;
                    popup.Dispatcher.Invoke(new Action(() =>
                    {
                        res = popup != mainWindow && popup.Dispatcher.Thread.ManagedThreadId == uiThreadId;
                    }));
                    if (res) popups.Add(popup);
                }
                else if (popup != mainWindow && popup.Dispatcher.Thread.ManagedThreadId == uiThreadId)
                    popups.Add(popup);

            }
            return popups;
        }

        /// <summary>
        /// Checks the window itself, then walks the GW_OWNER chain until it ends; a match anywhere
        /// in the chain counts.
        /// </summary>
        private bool IsRecorderWindow(IntPtr handle)
        {
            if (CheckWindowCaption(handle))
                return true;
            var parent = NativeMethods.User32.GetWindow(handle, (uint)GetWindowCmd.GW_OWNER);
            while (parent != IntPtr.Zero)
            {
                if (CheckWindowCaption(parent))
                    return true;
                parent = NativeMethods.User32.GetWindow(parent, (uint)GetWindowCmd.GW_OWNER); ;
            }
            return false;
        }

        private bool CheckWindowCaption(IntPtr handle)
        {
            string caption = WindowUtils.GetWindowCaption(handle);
            if(caption == "Advanced Recording Tools"||
                caption == "Test Studio Recorder Toolbar" ||
                caption == WpfWindowConstants.OVERLAY_SURFACE)
                return true;
            return false;
        }

        //checks is a popup is open
        internal bool IsPopupOpen(FrameworkElement pp)
        {
            // Off-thread, the check runs on the popup's dispatcher and this waits for its result.
            if (pp.Dispatcher.CheckAccess())
                return (pp.Parent is Popup && (pp.Parent as Popup).IsOpen);
            bool result = false;
            pp.Dispatcher.Invoke(new Action(() =>
            {
                result = (pp.Parent is Popup && (pp.Parent as Popup).IsOpen);
            }));
            return result;
        }

        /// <summary>
        /// Changes only elements outside the main visual tree: the rectangle's origin becomes the
        /// element's screen origin mapped into _rootVisual's space, and width and height are kept.
        /// Runs on the calling thread, which must therefore be the UI thread.
        /// </summary>
        internal Rect FixRectangle(FrameworkElement el, Rect r)
        {
            if (IsInPopup(el))
            {
                Point p = el.PointToScreen(new Point(0, 0));
                Point p1 = _rootVisual.PointFromScreen(p);
                r.X = p1.X;
                r.Y = p1.Y;
            }
            return r;
        }

        /// <summary>
        /// Climbs the visual tree to its top; any top other than _rootVisual, such as a popup's
        /// root, counts as being in a popup.
        /// </summary>
        private bool IsInPopup(FrameworkElement el)
        {
            Visual v = el;
            while (VisualTreeHelper.GetParent(v) is Visual)
                v = VisualTreeHelper.GetParent(v) as Visual;
            return v != _rootVisual;
        }

        /// <summary>
        /// Maps p from el's space to subTreeRoot's through screen coordinates, on el's dispatcher.
        /// For right-to-left roots, X is shifted left by the content's width, or by the root's
        /// width when there is no FrameworkElement content. If a conversion throws
        /// InvalidOperationException, p is returned unchanged.
        /// </summary>
        internal Point TransformToRoot(Point p, FrameworkElement el, FrameworkElement subTreeRoot, FrameworkElement root)
        {
            var point = DispatcherInvoke(el.Dispatcher, new Func<Point>(() =>
            {
                try
                {
                    Point p1 = el.PointToScreen(p);
                    Point p2 = subTreeRoot.PointFromScreen(p1);
                    if (root.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                    {
                        var rootContent = root as ContentControl;
                        if (rootContent == null)
                        {
                            return new Point(p2.X - root.ActualWidth, p2.Y);
                        }
                        var content = rootContent.Content as FrameworkElement;
                        if (content == null)
                        {
                            return new Point(p2.X - root.ActualWidth, p2.Y);
                        }
                        return new Point(p2.X - content.ActualWidth, p2.Y);
                    }
                    return p2;
                }
                catch (InvalidOperationException)
                {
                    return p;
                }
            }));
            return (Point)point;
        }

        internal bool IsVisible(UIElement uie)
        {
            // Both checks are needed: Visibility is the element's own setting, while IsVisible
            // also turns false when an ancestor is hidden or the element is not in a displayed
            // tree.
            return uie.Visibility == System.Windows.Visibility.Visible && uie.IsVisible;
        }
        #endregion Internal functions

        #region Private members

        private readonly UIElement _rootVisual;
        private readonly IntPtr _rootHwnd;
        private WindowHandleWatcher _watcher;
        private readonly HashSet<IntPtr> _alreadyOpened = new HashSet<IntPtr>();

        #endregion Private members
    }
}
