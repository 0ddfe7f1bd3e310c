using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// This class is used to watch windows created and destroyed on a particular
    /// window.
    /// </summary>
    class WindowWatcher
    {

        /// <summary>
        /// Window creation event.
        /// </summary>
        public event EventHandler<WindowEventArgs> WindowCreated;

        /// <summary>
        /// Window destruction event.
        /// </summary>
        public event EventHandler<WindowEventArgs> WindowDestroyed;

        /// <summary>
        /// Window move, size or minimize/maximize event.
        /// </summary>
        public event EventHandler<WindowEventArgs> WindowMovedSized;


        /// <summary>
        /// The windows hook on CBT used to detect window creation and destruction.
        /// </summary>
        LocalWindowsHook _windowsWatcherHook;

        /// <summary>
        /// Zero until StartWatch(Window) sets it. Installing with a thread id of 0 makes the hook's
        /// scope depend on LocalWindowsHook.
        /// </summary>
        int _threadId;

        /// <summary>
        /// Prevents Uninstall from being called on a hook that was never installed.
        /// </summary>
        bool _isWatching;


        /// <summary>
        /// Defines the actions a WH_CBT hook can perform
        /// </summary>
        public enum CbtHookAction
        {
            /// <summary>
            /// The window is being moved or sized
            /// </summary>
            HCBT_MOVESIZE = 0,

            /// <summary>
            /// The window is being minimized or maximized
            /// </summary>
            HCBT_MINMAX = 1,

            /// <summary>
            /// The window completes the move or size action
            /// </summary>
            HCBT_QS = 2,

            /// <summary>
            /// The window is being created
            /// </summary>
            HCBT_CREATEWND = 3,

            /// <summary>
            /// The window is being destroyed
            /// </summary>
            HCBT_DESTROYWND = 4,

            /// <summary>
            /// The window is being activated
            /// </summary>
            HCBT_ACTIVATE = 5,

            /// <summary>
            /// The window completes the click skip
            /// </summary>
            HCBT_CLICKSKIPPED = 6,

            /// <summary>
            /// The window completes the key skip
            /// </summary>
            HCBT_KEYSKIPPED = 7,

            /// <summary>
            /// A system command request has completed
            /// </summary>
            HCBT_SYSCOMMAND = 8,

            /// <summary>
            /// The window is going to receive the keyboard focus
            /// </summary>
            HCBT_SETFOCUS = 9

        }

        /// <summary>
        /// Private, so a watcher always gets a target thread from the public constructor before the
        /// hook is installed.
        /// </summary>
        private WindowWatcher()
        {
            // A CBT hook sees windows created, destroyed, moved and sized on the hooked thread.
            this._windowsWatcherHook = new LocalWindowsHook(NativeMethods.HookType.WH_CBT);
            this._windowsWatcherHook.HookInvoked += new LocalWindowsHook.HookEventHandler(_windowsWatcherHook_HookInvoked);
        }

        /// <summary>
        /// Initialize a window watcher on a particular window.
        /// </summary>
        /// <param name="window">The <see cref="Window" /> to watch.</param>
        public WindowWatcher(Window window)
            : this()
        {
            // Watching begins at construction, so events can fire before the caller has
            // subscribed.
            StartWatch(window);
        }

        /// <summary>
        /// Start watching for window creations and deletions (thread from caller)
        /// </summary>
        public void StartWatch()
        {
            _windowsWatcherHook.Install(_threadId);
            _isWatching = true;
        }

        /// <summary>
        /// Start watching for window creations and deletions (specific window)
        /// </summary>
        /// <param name="window">The window to watch</param>
        public void StartWatch(Window window)
        {
            uint processId;
            // Hooks are per thread, so the watcher follows the window's owning thread rather than
            // the window itself. It also sees every other window on that thread.
            this._threadId = (int)NativeMethods.User32.GetWindowThreadProcessId(window.Handle, out processId);

            StartWatch();
        }

        /// <summary>
        /// Stop watching for window creations and deletions (because
        /// we are exiting the browser).
        /// </summary>
        public void EndWatch()
        {
            if (_isWatching)
            {
                _windowsWatcherHook.Uninstall();
            }

            // Safe to call more than once; only the first call after a start uninstalls the hook.
            _isWatching = false;
        }

        private void _windowsWatcherHook_HookInvoked(object sender, HookEventArgs e)
        {
            CbtHookAction hookAction = (CbtHookAction)e.HookCode;

            // For the CBT codes handled below, wParam is the affected window's handle.
            IntPtr windowHandle = e.wParam;

            // All other CBT codes are ignored, such as activate and set focus.
            switch (hookAction)
            {
                case CbtHookAction.HCBT_CREATEWND:
                    // At HCBT_CREATEWND the window is not yet fully created, so queries on it may
                    // return incomplete data.
                    OnWindowCreated(new Window(windowHandle));
                    break;

                case CbtHookAction.HCBT_DESTROYWND:
                    OnWindowDestroyed(new Window(windowHandle));
                    break;
                case CbtHookAction.HCBT_MOVESIZE:
                case CbtHookAction.HCBT_MINMAX:
                    OnWindowMovedSize(new Window(windowHandle));
                    break;
                case CbtHookAction.HCBT_SYSCOMMAND:
                    // wParam holds the system command code here, not a window handle.
                    break;
            }
        }

        private void OnWindowCreated(Window window)
        {
            //* Start using async invokes for generated events when we can, 
            //* this will stop the browser from hanging when someone pops a dialog up.
            if (WindowCreated != null)
            {
                // BeginInvoke runs the handlers on a thread-pool thread, so the hooked thread is
                // not blocked. Handler exceptions are not seen here. Each subscriber is invoked
                // separately, since BeginInvoke needs a delegate with a single target.
                foreach (EventHandler<WindowEventArgs> handler in WindowCreated.GetInvocationList())
                {
                    handler.BeginInvoke(this, new WindowEventArgs(window), null, null);
                }
            }
        }

        private void OnWindowDestroyed(Window window)
        {
            if (WindowDestroyed != null)
            {
                // Runs synchronously while the window is being destroyed, so a slow handler delays
                // the destruction.
                WindowDestroyed(this, new WindowEventArgs(window));
            }
        }

        private void OnWindowMovedSize(Window window)
        {
            if (WindowMovedSized != null)
            {
                // Runs synchronously inside the hook, before the move or size takes effect.
                WindowMovedSized(this, new WindowEventArgs(window));
            }
        }
    } 
}
