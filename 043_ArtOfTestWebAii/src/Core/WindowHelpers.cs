/*
 * Locates the on-screen content area of browser windows through UI Automation and Win32 calls,
 * mainly to find where the page region starts below the browser frame. GetTitleBarStartY picks a
 * per-browser routine. For Firefox it reads the first Custom child's bounds and rescales them for
 * monitor DPI. For Chrome it walks sibling windows to the visible render widget, and for IE it
 * searches the tab window for the IE server window. A separate helper returns the native handle
 * behind a WPF control.
 */
using System;
using System.Linq;
using System.Windows.Automation;

using ArtOfTest.Common;
using ArtOfTest.Common.Enumerations;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
using System.Windows.Interop;
using System.Drawing;
using ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.Common.ImageComparing;
using ArtOfTest.WebAii.BrowserSpecialized;
using ArtOfTest.WebAii.Enumerations;
using System.Text;
using System.Windows.Controls;
using Telerik.TestingFramework.Interop; 

namespace ArtOfTest.WebAii.Core
{
    internal class WindowHelpers
    {
        private const string CHROME_CONTENT_WINDOW_CLASS = "Chrome_RenderWidgetHostHWND";
        private const string IE_SERVER_CLASS = "Internet Explorer_Server";
        private const int GW_HWNDNEXT = 2;
        /// <summary>
        /// Returns IntPtr.Zero when the control is not connected to an HwndSource, for example
        /// before it is shown in a window.
        /// </summary>
        public static IntPtr GetWindowHandle(System.Windows.Controls.Control window)
        {
            HwndSource source = System.Windows.PresentationSource.FromVisual(window) as HwndSource;
            IntPtr handle = IntPtr.Zero;

            if (!(source is null))
            {
                handle = source.Handle;
            }

            return handle;
        }

        /// <summary>
        /// Any exception in the per-browser lookups, and any browser other than Firefox, Chrome or
        /// IE, yields 0, so a failed lookup and a content area starting at 0 look the same.
        /// </summary>
        public static int GetTitleBarStartY(IntPtr handle, BrowserType browser)
        {
            try
            {
                System.Drawing.Rectangle rect;
                switch (browser)
                {
                    case BrowserType.FireFox:
                        rect = GetContentRectangleFirefox(handle);
                        return rect.Y;

                    case BrowserType.Chrome:
                        rect = GetContentRectangleChrome(handle);
                        return rect.Y;

                    case BrowserType.InternetExplorer:
                        rect = GetContentRectangleIE(handle);
                        return rect.Y;

                    default:
                        break;
                }
            }
            catch { }

            return 0;
        }

        private static Rectangle GetContentRectangleFirefox(IntPtr handle)
        {
            // The first child whose control type is Custom is taken as the page content element.
            AutomationElement firefoxContent =
                System.Windows.Automation.AutomationElement.FromHandle(handle).GetControlFirstChild(
                ch => ch.Current.ControlType == ControlType.Custom);
            // Finds the monitor nearest the window so its device name can be compared with the
            // primary screen's.
            var firefoxMonitorHandle = Telerik.TestingFramework.Interop.Win32.USER32.MonitorFromWindow(
                (Telerik.TestingFramework.Interop.Win32.HWND)handle,
                Telerik.TestingFramework.Interop.Win32.DefaultMonitorCode.DefaultToNearest);
            var screen = System.Windows.Forms.Screen.AllScreens.First(x => x.Primary);
            var primaryMonitorScaleFactor = Utils.GetPrimaryMonitorScaleFactor();

            var boundingRectangle = firefoxContent.Current.BoundingRectangle;
            // On a secondary monitor the bounds are converted with that monitor's scale factor; on
            // the primary monitor they are simply divided by the primary factor.
            if (firefoxMonitorHandle.DeviceName != screen.DeviceName)
            {
                var cachedMonitorScaleFactor = Utils.GetMonitorScaleFactor(firefoxMonitorHandle);
                // A secondary monitor at scale factor 1 leaves the bounds unchanged.
                if (cachedMonitorScaleFactor != 1)
                {
                    // A primary at 1.5 and this monitor at 1.25 gives 1.2; if this monitor's
                    // factor is at or above the primary's, the multiplier is 1.
                    float screenScaleFactor = primaryMonitorScaleFactor > cachedMonitorScaleFactor ?
                           primaryMonitorScaleFactor / cachedMonitorScaleFactor : 1;
                    boundingRectangle.Width = boundingRectangle.Width / cachedMonitorScaleFactor;
                    boundingRectangle.Height = boundingRectangle.Height / cachedMonitorScaleFactor;
                    // Subtracts the monitor edge scaled by the primary factor, rescales the rest,
                    // then adds the edge back; left 1920, primary 1.5, this 1.25, X 3180 gives
                    // (3180-2880)/1.25+2304 = 2544.
                    boundingRectangle.X = (boundingRectangle.X - firefoxMonitorHandle.TotalArea.left * primaryMonitorScaleFactor) / cachedMonitorScaleFactor + firefoxMonitorHandle.TotalArea.left * screenScaleFactor;
                    boundingRectangle.Y = (boundingRectangle.Y - firefoxMonitorHandle.TotalArea.top * primaryMonitorScaleFactor) / cachedMonitorScaleFactor + firefoxMonitorHandle.TotalArea.top * screenScaleFactor;
                }
            } else
            {
                // At 1.5 scaling, an X of 300 becomes 200.
                boundingRectangle.Width = boundingRectangle.Width / primaryMonitorScaleFactor;
                boundingRectangle.Height = boundingRectangle.Height / primaryMonitorScaleFactor;
                boundingRectangle.X = boundingRectangle.X / primaryMonitorScaleFactor;
                boundingRectangle.Y = boundingRectangle.Y / primaryMonitorScaleFactor;

            }
                
           
            return new System.Drawing.Rectangle((int)boundingRectangle.X, (int)boundingRectangle.Y, (int)boundingRectangle.Width, (int)boundingRectangle.Height);

        }

        private static System.Drawing.Rectangle GetContentRectangleChrome(IntPtr handle)
        {
            // If no child has the render widget class, an empty rectangle is returned, whose Y of
            // 0 becomes the result.
            var contentHandle = User32.FindWindowEx(handle, IntPtr.Zero, CHROME_CONTENT_WINDOW_CLASS, null);

            if (contentHandle == IntPtr.Zero)
            {
                return System.Drawing.Rectangle.Empty;
            }

            StringBuilder sb = new StringBuilder();
            sb.Capacity = 255; //Max capacity according to ms documentation
            User32.RealGetWindowClass(contentHandle, sb, sb.Capacity);

            // A candidate is accepted only if it is visible and its real class name matches;
            // otherwise the loop steps to the next window in z-order and throws once the chain
            // ends.
            while (User32.IsWindowVisible(contentHandle) != 1 || sb.ToString() != CHROME_CONTENT_WINDOW_CLASS)
            {
                contentHandle = User32.GetWindow(contentHandle, GW_HWNDNEXT);
                if (contentHandle == IntPtr.Zero)
                {
                    throw new InvalidOperationException("Chrome content window was not found.");
                }
                sb.Clear();
                User32.RealGetWindowClass(contentHandle, sb, sb.Capacity);
            }
            
            // The accepted window's bounds are used as is, without the DPI rescaling applied for
            // Firefox.
            var boundingRectangle = System.Windows.Automation.AutomationElement.FromHandle(contentHandle).Current.BoundingRectangle;

            return new System.Drawing.Rectangle((int)boundingRectangle.X, (int)boundingRectangle.Y, (int)boundingRectangle.Width, (int)boundingRectangle.Height);
        }

        /// <summary>
        /// Gets the rectangle that bounds the IE WebBrowser control of an IE browser.
        /// </summary>
        /// <returns>The rectangle that bounds the WebBrowser control.</returns>
        public static System.Drawing.Rectangle GetContentRectangleIE(IntPtr parent, int initialDelay = 250)
        {
            // IE content is sought under the tab window first, waiting initialDelay on this
            // search; the later searches pass 10.
            Window leftmostTab = WindowManager.FindWindowRecursively(
                parent, 
                "TabWindowClass",
                initialDelay);
            
            if (leftmostTab != null)
            {
                return WindowManager.FindWindowRecursively(
                    leftmostTab.Handle, 
                    IE_SERVER_CLASS, 
                    10).GetRectangle();
            }
            // Without a tab window, the IE server window is searched directly under the browser
            // window.
            return WindowManager.FindWindowRecursively(parent, IE_SERVER_CLASS, 10).GetRectangle();
        }
    }
}
