using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// A windows hook (SetWindowsHookEx) on one thread of this process, raising HookInvoked for each call.
    /// </summary>
    public class LocalWindowsHook
    {
        public delegate void HookEventHandler(object sender, HookEventArgs e);

        public event HookEventHandler HookInvoked;

        private readonly NativeMethods.HookType _hookType;
        private readonly NativeMethods.HookProc _filterFunc;
        private IntPtr _hhook = IntPtr.Zero;

        public LocalWindowsHook(NativeMethods.HookType hook)
        {
            _hookType = hook;
            // Kept in a field so the delegate handed to the native hook is not collected.
            _filterFunc = new NativeMethods.HookProc(CoreHookProc);
        }

        /// <summary>
        /// Installs the hook on the given thread; 0 hooks the current thread.
        /// </summary>
        public void Install(int threadId)
        {
            if (threadId == 0)
            {
                threadId = AppDomain.GetCurrentThreadId();
            }
            _hhook = NativeMethods.User32.SetWindowsHookEx(_hookType, _filterFunc, IntPtr.Zero, threadId);
        }

        public void Uninstall()
        {
            if (_hhook != IntPtr.Zero)
            {
                NativeMethods.User32.UnhookWindowsHookEx(_hhook);
                _hhook = IntPtr.Zero;
            }
        }

        private int CoreHookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be passed on untouched.
            if (code >= 0 && HookInvoked != null)
            {
                HookEventArgs e = new HookEventArgs();
                e.HookCode = code;
                e.wParam = wParam;
                e.lParam = lParam;
                HookInvoked(this, e);
            }
            return NativeMethods.User32.CallNextHookEx(_hhook, code, wParam, lParam);
        }
    }
}
