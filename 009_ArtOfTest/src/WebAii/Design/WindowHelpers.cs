/*
 * Finds a WPF window's native handle and locates the content area of a browser window on the
 * screen. GetTitleBarStartY picks the Firefox, Chrome or Internet Explorer lookup by browser type
 * and returns the top edge of the rectangle it finds. Any other browser type, or any exception
 * during a lookup, gives 0.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Design
{
	using ArtOfTest.Common.Extensions;
	using ArtOfTest.Common.Win32;
	using ArtOfTest.WebAii.Core;

	class WindowHelpers
	{
		private const string CHROME_CONTENT_WINDOW_CLASS = "Chrome_RenderWidgetHostHWND";
		private const string IE_SERVER_CLASS = "Internet Explorer_Server";
		private const int GW_HWNDNEXT = 2;

		public static IntPtr GetWindowHandle(Control window)
		{
			// A window that is not yet shown has no HwndSource, which gives IntPtr.Zero.
			HwndSource source = PresentationSource.FromVisual(window) as HwndSource;
			IntPtr hWnd = IntPtr.Zero;
			if (source != null)
			{
				hWnd = source.Handle;
			}

			return hWnd;
		}

		public static int GetTitleBarStartY(IntPtr handle, BrowserType browser)
		{
			try
			{
				switch (browser)
				{
					case BrowserType.FireFox:
						{
							var rect = GetContentRectangleFirefox(handle);
							return rect.Y;
						}
					case BrowserType.Chrome:
						{
							var rect = GetContentRectangleChrome(handle);
							return rect.Y;
						}
					case BrowserType.InternetExplorer:
						{
							var rect = GetContentRectangleIE(handle);
							return rect.Y;
						}

				}
			}
			catch { }

			return 0;
		}

		private static System.Drawing.Rectangle GetContentRectangleFirefox(IntPtr handle)
		{
			// The document pane is taken to be the first child of the Firefox window whose control
			// type is Custom.
			var firefoxDocPane = AutomationElement.FromHandle(handle).GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
			var firefoxMonitor = Telerik.TestingFramework.Interop.Win32.USER32.MonitorFromWindow((Telerik.TestingFramework.Interop.Win32.HWND)handle, Telerik.TestingFramework.Interop.Win32.DefaultMonitorCode.MONITOR_DEFAULTTONEAREST);
			var primaryScreen = System.Windows.Forms.Screen.AllScreens.First(x => x.Primary);
			var primaryMonitorScaleFactor = ArtOfTest.Common.Utils.GetPrimaryMonitorScaleFactor();
			System.Windows.Rect docPaneWinRect = firefoxDocPane.Current.BoundingRectangle;

			// Converts the automation rectangle for the monitor Firefox is on. On a secondary
			// monitor with scale 1.25, with the primary at 1.5, ratio = 1.2; for a monitor left of
			// 1920 and X = 3180, X becomes (3180 - 2880) / 1.25 + 2304 = 2544. A secondary monitor
			// at scale 1.0 is left unchanged.
			if (firefoxMonitor.DeviceName != primaryScreen.DeviceName)
			{
				float firefoxMonitorScaleFactor = ArtOfTest.Common.Utils.GetMonitorScaleFactor(firefoxMonitor);
				if (firefoxMonitorScaleFactor != 1.0)
				{
					float ratio = primaryMonitorScaleFactor > firefoxMonitorScaleFactor ? primaryMonitorScaleFactor / firefoxMonitorScaleFactor : 1;
					docPaneWinRect.Width /= firefoxMonitorScaleFactor;
					docPaneWinRect.Height /= firefoxMonitorScaleFactor;
					docPaneWinRect.X = (docPaneWinRect.X - (firefoxMonitor.TotalArea.left * primaryMonitorScaleFactor)) / firefoxMonitorScaleFactor + firefoxMonitor.TotalArea.left * ratio;
					docPaneWinRect.Y = (docPaneWinRect.Y - (firefoxMonitor.TotalArea.top * primaryMonitorScaleFactor)) / firefoxMonitorScaleFactor + firefoxMonitor.TotalArea.top * ratio;
				}
			}
			else
			{
				// On the primary monitor, every value is divided by its scale: at 1.5, an X of 300
				// becomes 200.
				docPaneWinRect.Width /= primaryMonitorScaleFactor;
				docPaneWinRect.Height /= primaryMonitorScaleFactor;
				docPaneWinRect.X /= primaryMonitorScaleFactor;
				docPaneWinRect.Y /= primaryMonitorScaleFactor;
			}

			System.Drawing.Rectangle docPaneScreenRect = new System.Drawing.Rectangle((int)docPaneWinRect.X, (int)docPaneWinRect.Y, (int)docPaneWinRect.Width, (int)docPaneWinRect.Height);
			return docPaneScreenRect;
		}

		private static System.Drawing.Rectangle GetContentRectangleChrome(IntPtr handle)
		{
			// find the chome content window
			IntPtr childHandle = NativeMethods.User32.FindWindowEx(handle, IntPtr.Zero, CHROME_CONTENT_WINDOW_CLASS, null);
			if (childHandle == IntPtr.Zero)
			{
				return System.Drawing.Rectangle.Empty;
			}

			StringBuilder sb = new StringBuilder();
			sb.Capacity = 255;
			NativeMethods.User32.RealGetWindowClass(childHandle, sb, sb.Capacity);
			// The first child of the class may be hidden, so the loop walks the following sibling
			// windows until it finds a visible one with exactly this class. It throws if it runs
			// out of siblings, which GetTitleBarStartY turns into 0.
			while (NativeMethods.User32.IsWindowVisible(childHandle) != 1 || sb.ToString() != CHROME_CONTENT_WINDOW_CLASS)
			{
				childHandle = NativeMethods.User32.GetWindow(childHandle, GW_HWNDNEXT);
				if (childHandle == IntPtr.Zero)
				{
					throw new InvalidOperationException("Chrome content window was not found.");
				}
				sb.Clear();
				NativeMethods.User32.RealGetWindowClass(childHandle, sb, sb.Capacity);
			}

			var contentWinElement = AutomationElement.FromHandle(childHandle);
			Rect r = contentWinElement.Current.BoundingRectangle;
			//since we are running in per-monitor DPI aware mode there is no need to convert to DPI aware rectangle
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
			return rect;
		}

		public static System.Drawing.Rectangle GetContentRectangleIE(IntPtr parent, int initialDelay = 250)
		{
			// Find the Internet Explorer_Server window handle
			ArtOfTest.Common.Win32.Window contentWindow;
			// The Internet Explorer_Server window is searched for inside the tab window when one
			// is found, otherwise anywhere under the parent. Only the tab-window search is given
			// initialDelay.
			var tabWindow = WindowManager.FindWindowRecursively(parent, "TabWindowClass", initialDelay);
			if (tabWindow != null)
			{
				contentWindow = WindowManager.FindWindowRecursively(tabWindow.Handle, IE_SERVER_CLASS);
			}
			else
			{
				contentWindow = WindowManager.FindWindowRecursively(parent, IE_SERVER_CLASS);
			}

			return contentWindow.GetRectangle();
		}
	}
}
