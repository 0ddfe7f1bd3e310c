/*
 * Adds or removes the system-menu bit in the native window style so the system caption buttons are
 * hidden or shown, acting only after the message hook is attached and only when the state actually
 * changes.
 */
using System;
using System.Windows.Interop;
using Telerik.Windows.Controls.RibbonView.Shell.Standard;

namespace Telerik.Windows.Controls
{
    public partial class RadRibbonWindow
    {
        /// <summary>
        /// Tracks the bit's current state so each method acts once per toggle and
        /// ShowNativeWindowButtons never sets a bit it did not clear.
        /// </summary>
        private bool isSystemMenuHidden;
        private void AttachToWindowInteropHandle()
        {
            // Called from SourceInitialized, so the handle is valid. The hook added here is
            // WindowProc, which handles the min/max message.
            IntPtr handle = new WindowInteropHelper(this).Handle;
            HwndSource source = HwndSource.FromHwnd(handle);
            source.AddHook(this.WindowProc);

            this.isWindowInteropAttached = true;
        }

        private void HideNativeWindowButtons()
        {
            if (this.isWindowInteropAttached
                && !this.isSystemMenuHidden)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                IntPtr windowHandle = helper.Handle;
                var windowLong = NativeMethodsHelper.NativeMethods.GetWindowLongPtr(windowHandle, GWL.STYLE);
                // Only the system-menu bit is cleared; the other style bits are written back as
                // they were read.
                var newWindowLong = (int)windowLong & ~WsSysmenu;
                NativeMethodsHelper.NativeMethods.SetWindowLongPtr(windowHandle, GWL.STYLE, new IntPtr(newWindowLong));
                this.isSystemMenuHidden = true;
            }
        }

        private void ShowNativeWindowButtons()
        {
            if (this.isWindowInteropAttached && this.isSystemMenuHidden)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                IntPtr windowHandle = helper.Handle;
                var windowLong = NativeMethodsHelper.NativeMethods.GetWindowLongPtr(windowHandle, GWL.STYLE);
                var newWindowLong = (int)windowLong | WsSysmenu;
                NativeMethodsHelper.NativeMethods.SetWindowLongPtr(windowHandle, GWL.STYLE, new IntPtr(newWindowLong));
                this.isSystemMenuHidden = false;
            }
        }
    }
}
