/*
 * Reports windows being created and destroyed on one thread by means of a CBT hook installed
 * through LocalWindowsHook. The constructor subscribes to the hook, StartWatch installs it for a
 * thread id, and EndWatch uninstalls it and unsubscribes. Each hook call casts its code to
 * CbtHookAction, wraps the handle from wParam in a Window and raises WindowCreated or
 * WindowDestroyed. Other codes are ignored. WindowCreated handlers run asynchronously, while
 * WindowDestroyed handlers run before the hook call returns.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.Design.Win32
{
    internal class WindowEventArgs : EventArgs
    {
        public Window Window { get; set; }
        public WindowEventArgs(Window window)
        {
            Window = window;
        }
    }

    internal class WindowWatcher
    {
        // Events
        public event EventHandler<WindowEventArgs> WindowCreated;
        public event EventHandler<WindowEventArgs> WindowDestroyed;
        private LocalWindowsHook _windowsWatcherHook;

        /// <summary>
        /// These are the possible actions that are retreived from the CBT hook.
        /// </summary>
        public enum CbtHookAction : int
        {
            /// <summary>
            /// These members must stay in this order, 0 through 9, because hook codes are cast
            /// straight to this enum.
            /// </summary>
            HCBT_MOVESIZE = 0,
            HCBT_MINMAX,
            HCBT_QS,
            HCBT_CREATEWND,
            HCBT_DESTROYWND,
            HCBT_ACTIVATE,
            HCBT_CLICKSKIPPED,
            HCBT_KEYSKIPPED,
            HCBT_SYSCOMMAND,
            HCBT_SETFOCUS
        }

        public WindowWatcher()
        {
            _windowsWatcherHook = new LocalWindowsHook(HookType.WH_CBT);
            _windowsWatcherHook.HookInvoked += new LocalWindowsHook.HookEventHandler(_windowsWatcherHook_HookInvoked);
        }

        public void StartWatch(int threadId)
        {
            _windowsWatcherHook.Install(threadId);
        }

        public void EndWatch()
        {
            _windowsWatcherHook.Uninstall();
            _windowsWatcherHook.HookInvoked -= new LocalWindowsHook.HookEventHandler(_windowsWatcherHook_HookInvoked);
        }

        void _windowsWatcherHook_HookInvoked(object sender, HookEventArgs e)
        {           
            CbtHookAction code = (CbtHookAction)e.HookCode; 
            // For both codes handled below, wParam carries the window handle.
            IntPtr window = e.wParam; 
            
            switch (code)
            {
                case CbtHookAction.HCBT_CREATEWND:
                    OnWindowCreated(new Window(window));
                    break;

                case CbtHookAction.HCBT_DESTROYWND:
                   OnWindowDestroyed(new Window(window));
                   break; 
            }
        }

       
        private void OnWindowCreated(Window window)
        {
            if (WindowCreated != null)
            {
                // Raised asynchronously so the hook returns without waiting. Each handler is
                // started separately on a pool thread.
                WindowEventArgs args = new WindowEventArgs(window);
                foreach (EventHandler<WindowEventArgs> handler in WindowCreated.GetInvocationList())
                    handler.BeginInvoke(this, args, null, null);
            }
        }

        /// <summary>
        /// Unlike OnWindowCreated, this raises the event synchronously, so its handlers finish
        /// before the hook call returns.
        /// </summary>
        private void OnWindowDestroyed(Window window)
        {
            if (WindowDestroyed != null)
            {
                WindowDestroyed(this, new WindowEventArgs(window));
            }
        }          
    }
}
