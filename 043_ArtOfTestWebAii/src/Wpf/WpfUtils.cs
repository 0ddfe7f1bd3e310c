using System;
using System.Windows.Interop;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// Helpers for the WPF windows that the designer and the recording surface show.
    /// </summary>
    public static class WpfUtils
    {
        /// <summary>
        /// The native handle of the helper's window, created now if the window has none yet (a window
        /// that was not shown), so that its owner and user data can be set before it is shown.
        /// </summary>
        public static IntPtr GetInteropHandle(WindowInteropHelper helper)
        {
            return helper.EnsureHandle();
        }
    }
}
