using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// A way of listening using to win32 windows events.
    /// </summary>
    class WinEventHook
    {

        /// <summary>
        /// Window location changed event
        /// </summary>
        public event EventHandler WindowLocationChanged;

        /// <summary>
        /// Window dialog created event
        /// </summary>
        public event EventHandler<WindowEventArgs> DialogCreated;

        /// <summary>
        /// Window switched to foreground event
        /// </summary>
        public event EventHandler<WindowEventArgs> ForegroundWindowChanged;

        /// <summary>
        /// Window created event
        /// </summary>
        public event EventHandler<WindowEventArgs> WindowCreated;

        /// <summary>
        /// Window closed event
        /// </summary>
        public event EventHandler WindowClosed;

        /// <summary>
        /// Location-change and destroy events are filtered to this window; the other events are
        /// raised for any window.
        /// </summary>
        private Window _win;

        /// <summary>
        /// Keeps the callback delegate alive for as long as the hook is set. If it were collected,
        /// native code would call a freed thunk.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle _hookHandle;
        private IntPtr _procHandle;

        /// <summary>
        /// Monitoring events for a given window.
        /// </summary>
        /// <param name="window">The window to monitor</param>
        /// <param name="minEvent">The <see cref="NativeMethods.AccessibleEvents" /> that describes the scope of this monitoring.</param>
        /// <param name="maxEvent">The <see cref="NativeMethods.AccessibleEvents" /> that describes the scope of this monitoring.</param>
        /// <param name="processId">The process id of the window/thread that you are monitoring.</param>
        /// <param name="winEventHookParameter"><see cref="NativeMethods.SetWinEventHookParameter" /></param>
        /// <example>
        /// <code>
        /// using System;
        /// using ArtOfTest.Common.Win32;
        /// 
        /// namespace ConsoleApplication1
        /// {
        ///    class Program
        ///    {
        ///        static void Main(string[] args)
        ///        {
        ///            Window w = WindowManager.FindWindowRecursively(IntPtr.Zero, "Example Page", false, 0);
        ///            WinEventHook hook = new WinEventHook(w, NativeMethods.AccessibleEvents.Show, NativeMethods.AccessibleEvents.ValueChange, 0, NativeMethods.SetWinEventHookParameter.WinEventOutofContext);
        ///            hook.WindowLocationChanged += new EventHandler(WindowLocationChangedDelegate);
        ///            hook.DialogCreated += new EventHandler&lt;WindowEventArgs&gt;(DialogCreatedDelegate);
        ///            hook.ForegroundWindowChanged += new EventHandler&lt;WindowEventArgs&gt;(ForegroundWindowChangedDelegate);
        ///            Console.WriteLine("Hit ctl + c to exit");
        ///            ConsoleKeyInfo kifyObject = Console.ReadKey();
        ///            hook.Dispose();
        ///            }
        ///        static void WindowLocationChangedDelegate(object sender, EventArgs a)
        ///        {
        ///            Console.WriteLine("Locaton Changed!");
        ///        }
        ///        static void DialogCreatedDelegate(object sender, WindowEventArgs w)
        ///        {
        ///            Console.WriteLine("Created " + w.Window.Caption);
        ///        }
        ///        static void ForegroundWindowChangedDelegate(object sender, WindowEventArgs w)
        ///        {
        ///            Console.WriteLine("Foreground window " + w.Window.Caption);
        ///        }
        ///     }
        /// }
        /// </code>
        /// <para>
        /// In order to call this properly we can use the below string if we would like to use one hook to directly monitor 
        /// LocationChange, Create, and Foreground Events.  Also our use of "OutOfContext" actually does an
        /// "Out of process, but in thread" call, which will get called from a separate thread and then marshaled into the current execution thread.
        /// </para>
        /// <code>
        /// WinEventHook hook = new WinEventHook(w, NativeMethods.AccessibleEvents.LocationChange, NativeMethods.AccessibleEvents.Foreground, 0, NativeMethods.SetWinEventHookParameter.WinEventOutofContext);
        /// </code>
        /// </example>
        public WinEventHook(Window window, NativeMethods.AccessibleEvents minEvent, NativeMethods.AccessibleEvents maxEvent, Int32 processId, NativeMethods.SetWinEventHookParameter winEventHookParameter)
        {
            this._win = window;

            // The delegate has to outlive the constructor, which is why it is pinned through
            // _hookHandle below.
            NativeMethods.WinEventProc pCallBack = new NativeMethods.WinEventProc(WinEventCallback);

            this._hookHandle = System.Runtime.InteropServices.GCHandle.Alloc(pCallBack);

            // No thread filter is used (0), so scope depends only on the event range and
            // processId, where 0 means all processes. A zero return from SetWinEventHook is not
            // checked.
            this._procHandle = NativeMethods.User32.SetWinEventHook(minEvent, maxEvent, IntPtr.Zero, pCallBack, (uint)processId, 0, winEventHookParameter);
        }

        /// <summary>
        /// Explicitly Tells the hook to stop listening, free up memory, etc.
        /// </summary>
        public void Dispose()
        {
            // The hook is removed before the delegate handle is freed, so no callback can arrive
            // through a released delegate. Calling Dispose twice makes Free throw.
            NativeMethods.User32.UnhookWinEvent(_procHandle);
            _hookHandle.Free();
        }

        /// <summary>
        /// With an out-of-context hook, this runs on the thread that set the hook, and only when
        /// that thread pumps messages.
        /// </summary>
        private void WinEventCallback(IntPtr hWinEventHook, NativeMethods.AccessibleEvents accEvent, IntPtr hwnd, Int32 idObject, Int32 idChild, uint dwEventThread, uint dwmsEventTime)
        {
            if (accEvent == NativeMethods.AccessibleEvents.LocationChange)
            {
                // Location-change events come for many objects, such as the caret and child
                // controls, so only events for the watched window's own handle are passed on.
                if (hwnd == this._win.Handle)
                {
                    if (WindowLocationChanged != null)
                    {
                        WindowLocationChanged(this, EventArgs.Empty);
                    }
                }
            }
            else if (accEvent == NativeMethods.AccessibleEvents.SystemDialogStart)
            {
                if (DialogCreated != null)
                {
                    // Raised for any dialog in the hooked scope, not only for dialogs owned by the
                    // watched window.
                    DialogCreated(this, new WindowEventArgs(new Window(hwnd)));
                }
            }
            else if (accEvent == NativeMethods.AccessibleEvents.SystemForeground)
            {
                if (ForegroundWindowChanged != null)
                {
                    ForegroundWindowChanged(this, new WindowEventArgs(new Window(hwnd)));
                }
            }
            else if (accEvent == NativeMethods.AccessibleEvents.Create)
            {
                if (WindowCreated != null)
                {
                    // Create events also fire for non-window objects, whose idObject is not
                    // OBJID_WINDOW. Here they are all raised with hwnd wrapped as is.
                    WindowCreated(this, new WindowEventArgs(new Window(hwnd)));
                }
            }
            else if (accEvent == NativeMethods.AccessibleEvents.Destroy)
            {
                // Only the watched window's own destruction raises WindowClosed; its children
                // being destroyed does not.
                if (hwnd == this._win.Handle)
                {
                    if (WindowClosed != null)
                    {
                        WindowClosed(this, System.EventArgs.Empty);
                    }
                }
            }
        }
    }
}
