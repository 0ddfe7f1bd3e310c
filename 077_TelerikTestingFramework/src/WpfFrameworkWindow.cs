using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Wraps a WPF Window. Cursor changes are observed through the dependency property descriptor,
    /// because Window has no CursorChanged event.
    /// </summary>
    internal class WpfFrameworkWindow : AbstractFrameworkWindow
    {
        private Window _window;
        public WpfFrameworkWindow(Window window)
            : base()
        {
            _window = window;

            // Detect when the cursor changes... 

            // http://blog.visitmix.com/2008/09/how-to-get-notified-of-wpf.html states that there 
            // are many ways to do this with care taken that memory leaks to not happen and with
            // the observation that major slowdowns can happen because we're both notified when 
            // the co,m[pmunets's parents cursor (all the way up the line to the HWND change) and
            // that we have a chance to detect when the cursor is changed.

            //
            // This seems to be a do-it-yourself thing as far as WPF goes, but here's the approach:
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.CursorProperty, typeof(FrameworkElement))
                .AddValueChanged(_window, _window_CursorChanged);

            _window.Closed += _window_Closed;
        }

        protected void _window_CursorChanged(object sender, EventArgs e)
        {
            // NOTE: Because we are receiving notifications from the AttachedProperty CursorProperty, we might be slightly earlier in time that the Window.Cursor DependencyProperty
            if (sender == _window)
            {
                // The descriptor may report changes for elements other than this window, so only
                // this window's own changes are forwarded.
                OnCursorChanged(this, System.EventArgs.Empty);
            }
        }

        protected void _window_Closed(object sender, EventArgs e)
        {
            OnClosed(this, System.EventArgs.Empty);
        }

        #region IDisposable Members

        public override void Dispose()
        {
            // Stop detecting when the cursor changes... 

            // http://blog.visitmix.com/2008/09/how-to-get-notified-of-wpf.html states that there 
            // are many ways to do this with care taken that memory leaks to not happen and with
            // the observation that major slowdowns can happen because we're both notified when 
            // the co,m[pmunets's parents cursor (all the way up the line to the HWND change) and
            // that we have a chance to detect when the cursor is changed.

            //
            // This seems to be a do-it-yourself thing as far as WPF goes, but here's the approach:
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.CursorProperty, typeof(FrameworkElement))
                .RemoveValueChanged(_window, _window_CursorChanged);

            _window.Closed -= _window_Closed;
            // Any later member access after Dispose throws, because the window reference is
            // cleared here.
            _window = null;
        }

        #endregion

        #region IWin32Window Members

        //
        // Source:
        //      If the framework window is a valid WPF UI window or Form, returns the WPF Window or WinForms Form object
        //      otherwise returns null.
        //
        //      For WPF windows, this can be used (inidrectly and via various Extension methods) to produce a visual
        //      tree dump from the window's Visual descendants.
        //
        public override object Source
        {
            get { return _window; }
        }

        //
        // IWin32Window interface
        //
        public override IntPtr Handle
        {
            // Returns IntPtr.Zero until the window's native handle has been created.
            get { return new WindowInteropHelper(_window).Handle; }
        }

        #endregion

        #region Cursor Handling

        public override object Cursor
        {
            get
            {
                // Null means no cursor is set locally. It is reported as Arrow so that callers
                // always receive a concrete cursor.
                Cursor cursor = _window.Cursor;
                if (cursor == null)
                {
                    cursor = Cursors.Arrow;
                }
                return cursor;
            }
            set
            {
                if (value == null)
                {
                    // Clearing, rather than assigning null, removes the local value so that
                    // inherited or default cursor resolution applies again.
                    _window.ClearValue(FrameworkElement.CursorProperty);
                }
                else
                {
                    _window.Cursor = (Cursor)value;
                }

                if (_window.Cursor == Cursors.Wait)
                {
                    // This means that the cursor will remain "Wait" unless with back on the app Dispatcher
                    // thread causes a repaint to change it back to a pre-existing cursor.
                    _window.ForceCursor = true;
                }
                else
                {
                    _window.ClearValue(FrameworkElement.ForceCursorProperty);
                }
            }
        }

        public override object WaitCursor { get { return Cursors.Wait; } }

        public override object AppStartingCursor { get { return Cursors.AppStarting; } }

        public override object ArrowCursor { get { return Cursors.Arrow; } }

        public override bool InvokeRequired
        {
            get
            {
                // A call is required whenever the current thread is not the window's dispatcher
                // thread.
                return _window.Dispatcher.Thread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId;
            }
        }

        public override object BeginInvoke(Action action)
        {
            return _window.Dispatcher.BeginInvoke(action);
        }

        public override bool? EndInvoke(object objHandle, TimeSpan waitSpan, ref object objResult)
        {
            DispatcherOperation dispatcherOperation = objHandle as DispatcherOperation;
            // Wait blocks for at most waitSpan. A status of Pending or Executing means the
            // operation timed out.
            var retVal = dispatcherOperation.Wait(waitSpan);

            if (retVal == DispatcherOperationStatus.Completed)
            {
                objResult = dispatcherOperation.Result;
                return true;
            }

            objResult = null;
            // Aborted yields false, while a timeout yields null, so callers can tell the two cases
            // apart.
            return retVal == DispatcherOperationStatus.Aborted ? new bool?(false) : null;
        }
        #endregion
    }
}
