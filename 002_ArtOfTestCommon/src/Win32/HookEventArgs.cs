using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Event arguments for the LocalWindowsHook.HookInvoked event: the raw hook code and message parameters.
    /// </summary>
    public class HookEventArgs : EventArgs
    {
        public int HookCode;
        public IntPtr wParam;
        public IntPtr lParam;
    }
}
