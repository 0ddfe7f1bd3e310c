using System;
using Telerik.TestingFramework.WpfExtension;

namespace Telerik.TestingFramework.XamlExtension
{
    /// <summary>
    /// A Windows hook on one thread of this process (the agent's own window thread); each call
    /// of the hook is raised as HookInvoked and passed on to the next hook.
    /// </summary>
    internal class LocalWindowHandleHook
    {
        private readonly NativeMethods.HookType _hookType;
        private readonly NativeMethods.HookProc _proc;
        private IntPtr _hook = IntPtr.Zero;

        internal LocalWindowHandleHook(NativeMethods.HookType hookType)
        {
            _hookType = hookType;
            // Kept in a field so the delegate lives as long as the hook.
            _proc = OnHook;
        }

        internal event EventHandler<WindowHandleHookEventArgs> HookInvoked;

        internal void Install(int threadId)
        {
            if (_hook == IntPtr.Zero)
            {
                _hook = NativeMethods.User32.SetWindowsHookEx(_hookType, _proc, IntPtr.Zero, threadId);
            }
        }

        internal void Uninstall()
        {
            if (_hook != IntPtr.Zero)
            {
                NativeMethods.User32.UnhookWindowsHookEx(_hook);
                _hook = IntPtr.Zero;
            }
        }

        private IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be passed on untouched.
            if (code >= 0)
            {
                HookInvoked?.Invoke(this, new WindowHandleHookEventArgs { HookCode = code, wParam = wParam, lParam = lParam });
            }
            return NativeMethods.User32.CallNextHookEx(_hook, code, wParam, lParam);
        }
    }
}
