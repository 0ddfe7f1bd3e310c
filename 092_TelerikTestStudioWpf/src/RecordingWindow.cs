/*
 * Wraps one native window handle as a WPF application that the recorder can hit-test, highlight
 * and look up elements in. Point lookups try the window's open popups first and fall back to the
 * main visual tree, both through the ClientServices built from the same handle. A hit element is
 * identified by its hash code: HitTest returns it, and ElementFromPoint turns it into a "Uid="
 * find expression. A static handle shared by all instances, guarded by a static lock, records
 * which window is the active recording target.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Interop;
using System.Windows.Media;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Xaml;
using ArtOfTest.WebAii.Wpf;
using Telerik.TestingFramework.XamlExtension;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;

namespace Telerik.TestStudio.Wpf
{
    internal class RecordingWindow : WpfWindow, IApplication
    {
        /// <summary>
        /// Registered once by name; RegisterWindowMessage gives the same ID to every process that
        /// registers the same string, so the window's side can recognize it.
        /// </summary>
        private static readonly uint ResetWindowProcMsg =
            NativeMethods.User32.RegisterWindowMessage("ArtOfTest.Connector.ResetWindowProcMsg");

        /// <summary>
        /// static lock
        /// </summary>
        static object s_lock = new object();

        /// <summary>
        /// The currently active Application window we are hilighting and recording events for.
        /// </summary>
        static IntPtr s_activeRecordingHwnd = IntPtr.Zero;

        /// <summary>
        /// Created in the constructor from the same handle; every hit test and rectangle query goes
        /// through it.
        /// </summary>
        ClientServices _services;
        ICommunicationProxy _commProxy;
        /// <summary>
        /// Guards only the lazy creation of _commProxy in ManagedProxy.
        /// </summary>
        object _lazyLock = new object();

        internal RecordingWindow(IntPtr hwnd)
            : base(hwnd.ToString(), new ArtOfTest.Common.Win32.Window(hwnd))
        {
            _services = new ClientServices(new TechSpecific(hwnd));
        }

        public new bool IsRecordingHost
        {
            get { return true; }
        }

        /// <summary>
        /// Releases the application through the proxy first, passing closeWindow on, and only then
        /// sends ResetWindowProcMsg. SMTO_ABORTIFHUNG with a 1000 ms timeout keeps a hung or slow
        /// window from blocking the caller for much longer than a second, and the result is
        /// ignored.
        /// </summary>
        internal void Detach(bool closeWindow)
        {
            ((InProcessWpfProxy)ManagedProxy).DetachApp(closeWindow);
            UIntPtr messageResult;
            NativeMethods.User32.SendMessageTimeout(Window.Handle,
                ResetWindowProcMsg,
                UIntPtr.Zero,
                IntPtr.Zero,
                NativeMethods.SendMessageTimeoutFlags.SMTO_ABORTIFHUNG, // SMTO_NORMAL is 0
                1000,
                out messageResult);
        }

        public new ICommunicationProxy ManagedProxy
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the proxy exists,
                // and the inner check stops two threads that both saw null from each creating a
                // proxy.
                if (_commProxy == null)
                {
                    lock (_lazyLock)
                    {
                        if (_commProxy == null)
                        {
                            _commProxy = new InProcessWpfProxy(this);
                        }
                    }
                }
                return _commProxy;
            }
        }


        /// <summary>
        /// x and y are client coordinates of this window. The found element's hash becomes the Uid
        /// searched for, so hash 12345 gives "Uid=12345". Null is returned when neither a popup nor
        /// the main tree has an element at the point.
        /// </summary>
        public new ArtOfTest.WebAii.Silverlight.FrameworkElement ElementFromPoint(int x, int y)
        {
            var element = HitTestPopups(x, y);
            if (element == null)
                element = _services.ElementFromPoint(new System.Windows.Point(x, y));
            if (element == null)
                return null;

            int hash = element.GetHashCode();
            return Find.ByExpression(new XamlFindExpression("Uid=" + hash.ToString()));
        }

        /// <summary>
        /// The client point is made a screen point by mapping client origin (0,0): a client origin
        /// at screen (100,50) and point (10,20) give (110,70). Inside a popup whose window
        /// rectangle holds that point, it becomes relative to the popup's top-left, so a popup at
        /// (100,60) gives (10,10).
        /// </summary>
        private System.Windows.FrameworkElement HitTestPopups(int x, int y)
        {
            System.Windows.FrameworkElement fe = null;
            System.Drawing.Point mapped = System.Drawing.Point.Empty;
            NativeMethods.User32.ClientToScreen(Window.Handle, ref mapped);
            int xScreen = x + mapped.X;
            int yScreen = y + mapped.Y;

            foreach (IntPtr popupHwnd in Popups.Select(popup => popup.Window.Handle))
            {
                NativeMethods.RECT r = new NativeMethods.RECT();
                NativeMethods.User32.GetWindowRect(popupHwnd, ref r);
                Rectangle rect = new Rectangle(r.Left, r.Top, r.Width, r.Height);
                if (rect.Contains(xScreen, yScreen))
                {
                    HwndSource popupSource = HwndSource.FromHwnd(popupHwnd);
                    // Popups with no HwndSource for their handle, or whose root visual is not a
                    // UIElement, are skipped.
                    if (popupSource != null && popupSource.RootVisual is UIElement)
                    {
                        int rx = xScreen - r.Left;
                        int ry = yScreen - r.Top;

                        fe = _services.ElementFromPoint(
                            (UIElement)popupSource.RootVisual,
                            new System.Windows.Point(rx, ry));

                        // The first popup, in enumeration order, that yields an element wins; a
                        // popup that contains the point but has no element there does not end the
                        // search.
                        if (fe != null)
                        {
                            break;
                        }
                    }
                }
            }
            return fe;
        }
        
        /// <summary>
        /// The owning process is resolved on every read and a new node is built from its executable
        /// path; nothing is cached.
        /// </summary>
        public WpfAppNode CurrentApp
        {
            get 
            {
                int pid;
                NativeMethods.User32.GetWindowThreadProcessId(Window.Handle, out pid);

                Process p = Process.GetProcessById(pid); 
                return new WpfAppNode(p.MainModule.FileName);
            }
        }        

        public WpfWindowNode CurrentWindow
        {
            get
            {
                return new WpfWindowNode(this.Window.Caption);
            }
        }

        public new bool IsConnected
        {
            get { return true; }
        }

        public new Rectangle GetScreenRectangle(ArtOfTest.WebAii.Silverlight.FrameworkElement element)
        {
            // The reference path is ensured before the rectangle query. Rectangle.Round rounds
            // each value to the nearest integer, so Left 10.6 becomes 11.
            element.Reference.EnsureReferencePath();
            System.Windows.Rect r = _services.GetScreenRectangle(element.Reference);
            return Rectangle.Round(new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, (float)r.Height));
        }

        /// <summary>
        /// Compares against the static handle, so once another window calls SetActive this returns
        /// false here.
        /// </summary>
        protected bool IsActiveWindow()
        {
            lock (s_lock)
            {
                return Window.Handle == s_activeRecordingHwnd;
            }
        }

        internal void SetActive()
        {
            lock (s_lock)
            {
                s_activeRecordingHwnd = Window.Handle;
            }
        }

        #region Highlight Surface

        /// <summary>
        /// Same lookup as the overload below, with the rectangle thrown away.
        /// </summary>
        public int HitTest(System.Drawing.Point p)
        {
            Rectangle rect;
            return HitTest(p, out rect);
        }

        /// <summary>
        /// Uses the same popup-first lookup as ElementFromPoint. A miss returns 0 and an empty
        /// rectangle. A hit returns the hash that ElementFromPoint searches for as the Uid. Its
        /// rectangle is rounded value by value and then shifted by OffsetForClient.
        /// </summary>
        public int HitTest(System.Drawing.Point p, out Rectangle rect)
        {
            System.Windows.FrameworkElement element = HitTestPopups(p.X, p.Y);
            if (element == null)
                element = _services.ElementFromPoint(new System.Windows.Point(p.X, p.Y));

            if (element == null)
            {
                rect = Rectangle.Empty;
                return 0;
            }

            System.Windows.Rect r = _services.GetRectangle(element);
            rect = new System.Drawing.Rectangle((int)Math.Round(r.Left), (int)Math.Round(r.Top), (int)Math.Round(r.Width), (int)Math.Round(r.Height));
            rect = WpfHighlightStrategy.OffsetForClient(rect, Window);

            return element.GetHashCode();
        }

        #endregion

    }
}
