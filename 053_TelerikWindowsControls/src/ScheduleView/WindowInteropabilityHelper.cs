using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Finds the native window of an element that is hosted outside a WPF window (in a Win32 or
    /// Windows Forms host), so dialogs can be owned by it.
    /// </summary>
    internal static class WindowInteropabilityHelper
    {
        /// <summary>
        /// The adapter of the element's native host window; null for an element in a WPF window or
        /// not shown.
        /// </summary>
        internal static WindowInteropabilityAdapter GetWindowInteropabilityAdapter(Visual element)
        {
            if (element == null || Window.GetWindow(element) != null)
            {
                return null;
            }

            var source = PresentationSource.FromVisual(element) as HwndSource;
            return source != null ? new WindowInteropabilityAdapter(source.Handle) : null;
        }
    }

    /// <summary>
    /// The native window an element is hosted in.
    /// </summary>
    internal class WindowInteropabilityAdapter
    {
        public WindowInteropabilityAdapter(IntPtr handle)
        {
            this.Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
