/*
 * Rewrites the position and size a window may take when maximized, in answer to WM_GETMINMAXINFO
 * received through the hook attached at SourceInitialized. When the appbar state query returns
 * nonzero and the applied template is neither the Windows 8 nor the Aero glass-on one, the
 * maximize area is set to the current monitor's work area. It is then pulled in by one pixel on
 * the taskbar's edge when the taskbar sits on that monitor. The IsAutoHideTaskbar attached
 * property records which of the two paths the last message took.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls.RibbonView.Shell.Standard;

namespace Telerik.Windows.Controls
{
    public partial class RadRibbonWindow
    {
        /// <summary>
        /// SHAppBarMessage codes for the taskbar state query and the taskbar position query.
        /// </summary>
        private const int AbmGetState = 4;
        private const int AbmGetTaskbarPos = 5;

        /// <summary>
        /// Edge codes compared with the value GetEdge derives from the taskbar rectangle.
        /// </summary>
        private const int AbEdgeLeft = 0;
        private const int AbEdgeTop = 1;
        private const int AbEdgeRight = 2;
        private const int AbEdgeBottom = 3;

        /// <summary>
        /// Shrinks the maximized area by one pixel on the edge where the taskbar sits, so a
        /// maximized window never covers that whole edge and the auto-hidden taskbar can still be
        /// revealed there. For the left and top edges the position also moves in by one pixel. For
        /// the right and bottom edges only the size shrinks. A monitor without the taskbar or an
        /// unknown edge returns the values unchanged.
        /// </summary>
        private static MINMAXINFO AdjustWorkingAreaForAutoHide(IntPtr monitorContainingApplication, MINMAXINFO mmi)
        {
            // Finds the monitor holding the taskbar window of class Shell_TrayWnd. The one-pixel
            // adjustment applies only when the window is maximized onto that same monitor.
            var monitorWithTaskbar = NativeMethodsHelper.NativeMethods.MonitorFromWindow(NativeMethodsHelper.NativeMethods.FindWindow("Shell_TrayWnd", null), MonitorDefaulttoneatest);
            if (!monitorContainingApplication.Equals(monitorWithTaskbar))
            {
                return mmi;
            }

            var data = new APPBARDATA();
            // SHAppBarMessage requires the structure size in this field before the call.
            data.CbSize = (int)System.Runtime.InteropServices.Marshal.SizeOf(data);
            data.HWnd = monitorContainingApplication;
            NativeMethodsHelper.NativeMethods.SHAppBarMessage(AbmGetTaskbarPos, ref data);
            int edge = NativeMethodsHelper.NativeMethods.GetEdge(data.Rc);

            switch (edge)
            {
                case AbEdgeLeft:
                    mmi.PtMaxPosition.X += 1;
                    mmi.PtMaxTrackSize.X -= 1;
                    mmi.PtMaxSize.X -= 1;
                    break;
                case AbEdgeRight:
                    mmi.PtMaxSize.X -= 1;
                    mmi.PtMaxTrackSize.X -= 1;
                    break;
                case AbEdgeTop:
                    mmi.PtMaxPosition.Y += 1;
                    mmi.PtMaxTrackSize.Y -= 1;
                    mmi.PtMaxSize.Y -= 1;
                    break;

                case AbEdgeBottom:
                    mmi.PtMaxSize.Y -= 1;
                    mmi.PtMaxTrackSize.Y -= 1;
                    break;

                default:
                    return mmi;
            }

            return mmi;
        }

        /// <summary>
        /// Reacts only to WM_GETMINMAXINFO and never sets handled, so processing of every message,
        /// including this one, continues normally after the hook.
        /// </summary>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr param, IntPtr legParam, ref bool handled)
        {
            if (msg == (int)WM.GETMINMAXINFO)
            {
                this.WmGetMinMaxInfo(hwnd, legParam);
            }

            return (IntPtr)0;
        }

        private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr legParam)
        {
            APPBARDATA abd = new APPBARDATA();
            // A nonzero state is taken as the auto-hide case. A zero state, or one of the two
            // glass templates, clears the attached flag and leaves the native structure untouched.
            bool uState = Convert.ToBoolean((int)NativeMethodsHelper.NativeMethods.SHAppBarMessage(AbmGetState, ref abd));

            if (!uState ||
                this.appliedTemplateName == Constants.Windows8Template ||
                this.appliedTemplateName == Constants.AeroGlassOnTemplate)
            {
                if (GetIsAutoHideTaskbar(this))
                {
                    SetIsAutoHideTaskbar(this, false);
                }
                return;
            }
            else
            {
                if (!GetIsAutoHideTaskbar(this))
                {
                    SetIsAutoHideTaskbar(this, true);
                }
            }

            // legParam points to the native MINMAXINFO. A managed copy is edited here and written
            // back at the end.
            var mmi = (MINMAXINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(legParam, typeof(MINMAXINFO));
            var monitorContainingApplication = NativeMethodsHelper.NativeMethods.MonitorFromWindow(hwnd, MonitorDefaulttoneatest);
            if (monitorContainingApplication != IntPtr.Zero)
            {
                var dataForCurrentMonitor = NativeMethodsHelper.NativeMethods.GetMonitorInfo(monitorContainingApplication);
                RECT workAreaOfCurrentMonitor = dataForCurrentMonitor.RcWork;
                RECT monitorRect = dataForCurrentMonitor.RcMonitor;
                // The position is relative to the monitor and the size is the work area. Example:
                // monitor and work area both (0,0)-(1920,1080) give position (0,0) and size
                // 1920x1080, and a bottom-edge taskbar then makes the size 1920x1079.
                mmi.PtMaxPosition.X = Math.Abs(workAreaOfCurrentMonitor.Left - monitorRect.Left);
                mmi.PtMaxPosition.Y = Math.Abs(workAreaOfCurrentMonitor.Top - monitorRect.Top);
                mmi.PtMaxSize.X = Math.Abs(workAreaOfCurrentMonitor.Right - workAreaOfCurrentMonitor.Left);
                mmi.PtMaxSize.Y = Math.Abs(workAreaOfCurrentMonitor.Bottom - workAreaOfCurrentMonitor.Top);
                
                mmi = AdjustWorkingAreaForAutoHide(monitorContainingApplication, mmi);
            }

            // Without this copy back, the edits to the managed structure would not reach the
            // window manager.
            System.Runtime.InteropServices.Marshal.StructureToPtr(mmi, legParam, true);
        }
    }
}
