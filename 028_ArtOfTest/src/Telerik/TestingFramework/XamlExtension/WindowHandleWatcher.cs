/*
 * Watches window creation, destruction and moving or sizing on one UI thread, through a WH_CBT
 * hook installed for that thread, and turns the hook codes into three events. The public
 * constructor finds the thread that owns the given window and installs the hook at once.
 * StartWatch and EndWatch toggle the hook, and _isWatching prevents a second install. Creation
 * events are raised on a thread-pool thread; the other events are raised on the hooking thread.
 */
using System;
using System.Threading;
using ArtOfTest.Common.Win32;
using Telerik.TestingFramework.WpfExtension;

namespace Telerik.TestingFramework.XamlExtension
{
    class WindowHandleWatcher
    {
        public enum CbtHookAction : int
        {
            HCBT_MOVESIZE = 0,
            HCBT_MINMAX = 1,
            HCBT_QS = 2,
            HCBT_CREATEWND = 3,
            HCBT_DESTROYWND = 4,
            HCBT_ACTIVATE = 5,
            HCBT_CLICKSKIPPED = 6,
            HCBT_KEYSKIPPED = 7,
            HCBT_SYSCOMMAND = 8,
            HCBT_SETFOCUS = 9
        }

        public event Action<IntPtr> WindowCreated;
        public event Action<IntPtr> WindowDestroyed;
        public event Action<IntPtr> WindowMovedSized;

        #region Private members
        
        private LocalWindowHandleHook _windowsWatcherHook;
        private int _threadId;
        private bool _isWatching;
        private IntPtr _window;
        #endregion
        #region Construstors
        private WindowHandleWatcher()
        {
            _windowsWatcherHook = new LocalWindowHandleHook(NativeMethods.HookType.WH_CBT);
            _windowsWatcherHook.HookInvoked += _windowsWatcherHook_HookInvoked;
        }

        /// <summary>
        /// Starts watching at once, so a later parameterless StartWatch call does nothing until
        /// EndWatch runs.
        /// </summary>
        public WindowHandleWatcher(IntPtr window)
            : this()
        {
            _window = window;
            StartWatch(window);

        }
        #endregion
        #region Public functions

        public void StartWatch()
        {
            if (!_isWatching)
            {
                _windowsWatcherHook.Install(_threadId);
                _isWatching = true;
            }
        }

        public void StartWatch(IntPtr window)
        {
            uint processId;
            // The hook is bound to the thread that created the window, not to the whole process.
            _threadId = (int)NativeMethods.User32.GetWindowThreadProcessId(window, out processId);
            StartWatch();
        }

        public void EndWatch()
        {
            if (_isWatching)
            {
                _windowsWatcherHook.Uninstall();
            }
            _isWatching = false;
        }

        #endregion
        #region Private functions

        private void _windowsWatcherHook_HookInvoked(object sender, WindowHandleHookEventArgs e)
        {
          // For the CBT codes handled here, wParam carries the affected window's handle. Creation
          // handlers run on the thread pool, outside the hook call, and may see a window that is
          // not yet fully built. Destruction handlers run inline, while the handle is still valid.
          IntPtr handle = e.wParam;
          var action = (CbtHookAction)e.HookCode;
          switch (action) {
            case CbtHookAction.HCBT_ACTIVATE:
            case CbtHookAction.HCBT_QS: {
                break;
              }
            case CbtHookAction.HCBT_CREATEWND: {
                System.Threading.ThreadPool.QueueUserWorkItem((object state) => {
                  WindowCreated?.Invoke(handle);                  
                });
                break;
              }
            case CbtHookAction.HCBT_DESTROYWND: {
              WindowDestroyed?.Invoke(handle);
              break;
              }
            case CbtHookAction.HCBT_MINMAX:
            case CbtHookAction.HCBT_MOVESIZE: {
                WindowMovedSized?.Invoke(handle);
                break;
              }
            
          }
        }
        #endregion
    }
}
