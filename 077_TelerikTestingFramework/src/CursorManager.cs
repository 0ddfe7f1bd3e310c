/*
 * Tracks, for each window on the calling thread, the scoped wait and app-starting cursor requests
 * and sets that window's cursor from them. DoWait and DoAppStarting find the owning WPF Window or
 * WinForms Form and return a handle that adds itself to that window's WindowCursorStateInfo, which
 * lives in a thread-static dictionary keyed by the window's Source. The state info records the
 * cursor set from elsewhere through CursorChanged, ignores the events raised by its own writes,
 * and restores that cursor as scopes end. When the last handle is disposed or the window closes,
 * the entry is removed and the window is unhooked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;
using Telerik.TestingFramework.WinForms;
using System.Windows.Forms;

namespace Telerik.TestingFramework
{
    public static partial class CursorManager
    {
        public static readonly string CursorsTraceCategoryTag = "Cursors";

        /// <summary>
        /// True when any window tracked on the calling thread has an outstanding app-starting
        /// handle; false when nothing is tracked, since the dictionary is per thread.
        /// </summary>
        public static bool AnyAppStartingInProgress
        {
            get
            {
                var windowCursorStateInfoDictionary = GetWindowCursorStateInfoDictionary(false);
                return windowCursorStateInfoDictionary.IsNullOrEmpty() ? false : windowCursorStateInfoDictionary.Values.Exists(wcsi => wcsi._scopedAppStartingHandleSet.Count > 0);
            }
        }

        /// <summary>
        /// Same test as AnyAppStartingInProgress but for wait handles, and only over the calling
        /// thread's windows.
        /// </summary>
        public static bool AnyWaitInProgress
        {
            get
            {
                var windowCursorStateInfoDictionary = GetWindowCursorStateInfoDictionary(false);
                return windowCursorStateInfoDictionary.IsNullOrEmpty() ? false : windowCursorStateInfoDictionary.Values.Exists(wcsi => wcsi._scopedWaitHandleSet.Count > 0);
            }
        }

        /// <summary>
        /// Cursor state for one window; as a DispatcherObject, its VerifyAccess throws when called
        /// from a thread other than the one that created it.
        /// </summary>
        [DebuggerDisplay("{DebuggerDisplayLabel}")]
        private class WindowCursorStateInfo : DispatcherObject, IDisposable
        {
            public string DebuggerDisplayLabel
            {
                get
                {
                    return "Type: {0}, Wait cursors:{1}, AppStarting cursors:{2}"
                        .FormatWith(_window.GetType().Name, _scopedWaitHandleSet.Count, _scopedAppStartingHandleSet.Count);
                }
            }

            public bool IsScopeInProgress
            {
                get { return (_scopedWaitHandleSet.Count > 0 || _scopedAppStartingHandleSet.Count > 0); }
            }

            /// <summary>
            /// Becomes null after Dispose, after which the event handlers and
            /// RecalculateCurrentCursor return without doing anything.
            /// </summary>
            public AbstractFrameworkWindow _window; // As opposed to (AP) _window, this is a communication proxy object for retrieval of framework informationand cursor info
            public readonly HashSet<ScopedWaitCursorHandle> _scopedWaitHandleSet = new HashSet<ScopedWaitCursorHandle>();
            public readonly HashSet<ScopedAppStartingCursorHandle> _scopedAppStartingHandleSet = new HashSet<ScopedAppStartingCursorHandle>();
            /// <summary>
            /// The cursor the window has apart from this manager. It is captured at construction,
            /// refreshed on each CursorChanged not caused by our own write, and restored once no
            /// scope overrides it.
            /// </summary>
            public object _externalCursor;
            /// <summary>
            /// Raised around our own cursor writes so the CursorChanged they trigger is not
            /// mistaken for an external change; a counter keeps nested writes balanced.
            /// </summary>
            protected int _bIgnoreCursorChangedEventCount;

            public WindowCursorStateInfo(AbstractFrameworkWindow window)
            {
                if (window == null)
                {
                    throw new ArgumentNullException("window");
                }

                _window = window;
                // Read before subscribing, so the starting cursor becomes the external one to
                // restore later.
                _externalCursor = _window.Cursor;
                _window.CursorChanged += _window_CursorChanged;
                _window.Closed += _window_Closed;
            }

            public void Dispose()
            {
                VerifyAccess();

                // Null once disposed, so a second Dispose, such as one after the window closed,
                // does nothing.
                if (_window != null)
                {
                    _window.CursorChanged -= _window_CursorChanged;
                    _window.Closed -= _window_Closed;


                    _window.Dispose();
                    _window = null;
                }
            }

            protected void _window_CursorChanged(AbstractFrameworkWindow sender, EventArgs e)
            {
                VerifyAccess();
                // Skips events while our own write is in progress, so the wait or app-starting
                // cursor is not recorded as the external cursor.
                if (_window == null || _bIgnoreCursorChangedEventCount > 0)
                {
                    return;
                }

                _externalCursor = _window.Cursor;
                RecalculateCurrentCursor();
            }

            protected void _window_Closed(AbstractFrameworkWindow sender, EventArgs e)
            {
                VerifyAccess();
                // Drops the entry at once; handles still outstanding then find _window null, and
                // their later Dispose only repeats a harmless delete.
                DeleteWindowCursorStateInfo(this);
            }

            //
            // If there are wait-scoped cursors, the window cursor is the wait cursor; otherwise revert back to the existing external cursor.
            //
            public void RecalculateCurrentCursor()
            {
                VerifyAccess();

                if (_window == null)
                {
                    return;
                }

                // Precedence runs as follows: no external cursor clears the cursor, then a wait
                // scope wins, then a non-arrow external cursor, then an app-starting scope,
                // otherwise the cursor is cleared. Example: an arrow external cursor with one
                // app-starting handle yields AppStartingCursor, but a Hand external cursor stays
                // Hand.
                object newWindowCursor = null;

                if (_externalCursor == null)
                {
                    newWindowCursor = null;
                }
                else if (_scopedWaitHandleSet.Count > 0)
                {
                    newWindowCursor = _window.WaitCursor;
                }
                else if (_externalCursor != _window.ArrowCursor)
                {
                    newWindowCursor = _externalCursor;
                }
                else if (_scopedAppStartingHandleSet.Count > 0)
                {
                    newWindowCursor = _window.AppStartingCursor;
                }
                else
                {
                    newWindowCursor = null;
                }

                // Writes only when the cursor differs, avoiding a needless CursorChanged round
                // trip.
                if (_window.Cursor != newWindowCursor)
                {
                    ++_bIgnoreCursorChangedEventCount;
                    // The try/finally restores the counter even if the setter throws, so later
                    // external changes are not silently ignored.
                    try
                    {
                        _window.Cursor = newWindowCursor;
                    }
                    finally
                    {
                        --_bIgnoreCursorChangedEventCount;
                    }
                }
            }
        }

		/// <summary>
		/// Each thread gets its own dictionary. The field initializer runs only on the first thread
		/// that touches the class, so other threads see null until the getter creates one.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<object, WindowCursorStateInfo> s_windowCursorStateInfoDictionary = new Dictionary<object, WindowCursorStateInfo>();
		
        /// <summary>
        /// Returns the calling thread's dictionary and creates it on first use, whatever the
        /// argument is.
        /// </summary>
        private static Dictionary<object, WindowCursorStateInfo> GetWindowCursorStateInfoDictionary(bool bCreateIfNotExist)
        {
            if (s_windowCursorStateInfoDictionary == null)
            {
                s_windowCursorStateInfoDictionary = new Dictionary<object, WindowCursorStateInfo>();
            }
            return s_windowCursorStateInfoDictionary;
        }

        /// <summary>
        /// Removes the window's entry, keyed by its Source, and then disposes the state info; null
        /// input is ignored.
        /// </summary>
        private static void DeleteWindowCursorStateInfo(WindowCursorStateInfo windowCursorStateInfo)
        {
            if (windowCursorStateInfo == null)
            {
                return;
            }
		
            windowCursorStateInfo.VerifyAccess();
            var windowCursorStateInfoDictionary = GetWindowCursorStateInfoDictionary(false);
            // The entry may already be gone, for example removed on Closed, so removal is checked
            // first.
            if (windowCursorStateInfoDictionary != null && windowCursorStateInfo._window != null && windowCursorStateInfoDictionary.ContainsKey(windowCursorStateInfo._window.Source))
            {
                windowCursorStateInfoDictionary.Remove(windowCursorStateInfo._window.Source);
            }
            windowCursorStateInfo.Dispose();
        }

        /// <summary>
        /// Base handle whose Dispose does nothing; instances created directly are returned when no
        /// window is found.
        /// </summary>
        private class ScopedCursorHandle : IDisposable
        {
            public ScopedCursorHandle()
            {
            }

            public virtual void Dispose()
            {
            }
        }

        private class ScopedWaitCursorHandle : ScopedCursorHandle
        {
            private WindowCursorStateInfo _windowCursorStateInfo;

            /// <summary>
            /// Registers this handle and recalculates at once, so the wait cursor appears when the
            /// handle is created.
            /// </summary>
            public ScopedWaitCursorHandle(object objActualWindow)
            {
                _windowCursorStateInfo = GetWindowCursorStateInfo(objActualWindow);
                _windowCursorStateInfo._scopedWaitHandleSet.Add(this);
                _windowCursorStateInfo.RecalculateCurrentCursor();
            }

            public override void Dispose()
            {
                if (_windowCursorStateInfo != null)
                {
                    _windowCursorStateInfo.VerifyAccess();
                    // Removes before recalculating, so the cursor falls back to the external
                    // cursor or the app-starting cursor.
                    _windowCursorStateInfo._scopedWaitHandleSet.Remove(this);
                    _windowCursorStateInfo.RecalculateCurrentCursor();
                    // The entry is dropped only after recalculation has restored the cursor, while
                    // _window is still set.
                    if (!_windowCursorStateInfo.IsScopeInProgress)
                    {
                        DeleteWindowCursorStateInfo(_windowCursorStateInfo);
                    }
                    // Cleared so a repeated Dispose does nothing.
                    _windowCursorStateInfo = null;
                }
            }
        }

        private class ScopedAppStartingCursorHandle : ScopedCursorHandle
        {
            private WindowCursorStateInfo _windowCursorStateInfo;

            public ScopedAppStartingCursorHandle(object objActualWindow)
            {
                // Registers and recalculates; the app-starting cursor shows only while the
                // external cursor is the arrow and no wait scope is active.
                _windowCursorStateInfo = GetWindowCursorStateInfo(objActualWindow);
                _windowCursorStateInfo._scopedAppStartingHandleSet.Add(this);
                _windowCursorStateInfo.RecalculateCurrentCursor();
            }

            public override void Dispose()
            {
                if (_windowCursorStateInfo != null)
                {
                    _windowCursorStateInfo.VerifyAccess();
                    _windowCursorStateInfo._scopedAppStartingHandleSet.Remove(this);
                    _windowCursorStateInfo.RecalculateCurrentCursor();
                    if (!_windowCursorStateInfo.IsScopeInProgress)
                    {
                        DeleteWindowCursorStateInfo(_windowCursorStateInfo);
                    }
                    _windowCursorStateInfo = null;
                }
            }
        }

        public static IDisposable DoWait(System.Windows.Controls.Control control)
        {
            // Acts only on the control's own dispatcher thread; from any other thread, or with a
            // null control, it returns a handle that does nothing.
            if (control != null && control.CheckAccess())
            {
                var mainWindow = control.FindLogicalParent<Window>(true);
                // A control with no Window found gets a plain ScopedCursorHandle, so the caller
                // can always dispose the result.
                return mainWindow == null ? new ScopedCursorHandle() as IDisposable : new ScopedWaitCursorHandle(mainWindow);
            }
            return new DoNothingDisposable();
        }

        public static IDisposable DoWait(System.Windows.Forms.Control control)
        {
            if (control != null && !control.InvokeRequired)
            {
                var form = control.GetParentForm();
                // A form whose handle has not been created gets the no-op base handle instead of a
                // tracked scope.
                return (form == null || !form.IsHandleCreated) ? new ScopedCursorHandle() as IDisposable : new ScopedWaitCursorHandle(form);
            }
            return new DoNothingDisposable();
        }

        //
        // This has a special use and must not be used gratuitously.
        // Its expected use is to approximate a synchronous method call, which we must return to the OutOfProcess caller "immediately", so we don't
        // wait for 5000 milliseconds of idle time to pass before allowing it to return - that would be terrible. As a result,
        // we split the synchronous method call into individual segments that execute within a single DispatcherOperation - and we perform
        // DoWait on entry and subsequently perform a blocking wait on this custom waitcursor call. This ensures that anything we do will
        // be synchronous without having to wait to return to the caleler via a call to... Idle.
        //
        public static void DoWaitUntilIdle(this System.Windows.Controls.Control control)
        {
            if (control != null && control.CheckAccess())
            {
                // Set once the DispatcherInactive callback owns the handle; until then, the
                // finally block disposes the handle itself.
                bool _bDisposeCursorHandle = false;
                IDisposable scopedWaitCursorHandle = null;
                try
                {
                    scopedWaitCursorHandle = CursorManager.DoWait(control);

                    // http://research.microsoft.com/en-us/um/people/emeijer/Publications/WPF.pdf and
                    // http://blogs.msdn.com/b/patrickdanino/archive/2006/09/20/763133.aspx
                    EventHandler freeCursorCallback = null;
                    // Declared first, as null, so the anonymous method can refer to itself and
                    // unsubscribe.
                    freeCursorCallback = delegate
                    {
                        // The first time the dispatcher goes inactive, this unhooks the callback
                        // and then disposes the handle, ending the wait scope.
                        using (scopedWaitCursorHandle)
                        {
                            control.Dispatcher.Hooks.DispatcherInactive -= freeCursorCallback;
                        }
                    };

                    control.Dispatcher.Hooks.DispatcherInactive += freeCursorCallback;
                    _bDisposeCursorHandle = true;
                }
                finally
                {
                    // Runs only if something threw between creating the handle and hooking the
                    // callback, so the wait cursor does not stay on.
                    if (!_bDisposeCursorHandle && scopedWaitCursorHandle != null)
                    {
                        scopedWaitCursorHandle.Dispose();
                        scopedWaitCursorHandle = null;
                    }
                }
            }
        }

        public static IDisposable DoAppStarting(System.Windows.Controls.Control control)
        {
            // Same thread and window checks as the WPF DoWait, but the handle makes an
            // app-starting request.
            if (control != null && control.CheckAccess())
            {
                var mainWindow = control.FindLogicalParent<Window>(true);
                return mainWindow == null ? new ScopedCursorHandle() as IDisposable : new ScopedAppStartingCursorHandle(mainWindow);
            }
            return new DoNothingDisposable();
        }

        public static IDisposable DoAppStarting(System.Windows.Forms.Control control)
        {
            // Same thread and handle-created checks as the WinForms DoWait, but the handle makes
            // an app-starting request.
            if (control != null && !control.InvokeRequired)
            {
                var form = control.GetParentForm();
                return (form == null || !form.IsHandleCreated) ? new ScopedCursorHandle() as IDisposable : new ScopedAppStartingCursorHandle(form);
            }
            return new DoNothingDisposable();
        }
    }
}
