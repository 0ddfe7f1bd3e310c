using System;

namespace ArtOfTest.WebAii.Design.Win32
{
    /// <summary>
    /// Event arguments for the HookInvoked event.
    /// </summary>
    internal class HookEventArgs : EventArgs
    {
        /// <summary>
        /// Hook code.
        /// </summary>
        public int HookCode;
        /// <summary>
        /// wParam.
        /// </summary>
        public IntPtr wParam;
        /// <summary>
        /// lParam.
        /// </summary>
        public IntPtr lParam;
    }

}
