/*
 * Shows a loader window over a target application's window while a recording connection is made,
 * and can switch to an error panel that asks the caller to refresh or cancel.
 * CreateConnectingSurface finds the real parent window and scales its bounds. It then builds and
 * shows the window on its own STA background thread with a running dispatcher, and waits until the
 * window is visible before returning it. OnSourceInitialized then makes the parent the owner and
 * applies the bounds. ShowSilverlightConnectError blocks its caller on _waiter until one of the
 * two error buttons sets it, then returns the choice held in _shouldRefresh.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Design.Properties;
using Image = System.Windows.Controls.Image;
using Window = ArtOfTest.Common.Win32.Window;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// This surface is used to represent first window in the recording process, because it sticks to the original window,
    /// so we can hide it in order to show select overlay surface on top.
    /// </summary>
    internal partial class ConnectingSurface : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectingSurface"/> class.
        /// </summary>
        private ConnectingSurface(Window parent, Point location, Size size, int pid)
        {
            InitializeComponent();
            _parentWindow = parent;
            _location = location;
            _size = size;
            _hostPid = pid;

            ShowInTaskbar = false;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // This runs once the native handle exists, which SetWindowLong needs. The process id
            // is stored in the window's user-data slot, and the bounds computed by
            // CreateConnectingSurface are applied here.
            var windowInteropHelper = new WindowInteropHelper(this);

            // Set the parent window as our owner (so that this surface always stays with the window).
            NativeMethods.User32.SetWindowLong(windowInteropHelper.Handle,
                GwlHwndParent, _parentWindow.Handle.ToInt32());

            NativeMethods.User32.SetWindowLong(windowInteropHelper.Handle,
                GwlUserData, _hostPid);

            Left = _location.X;
            Top = _location.Y;
            Width = _size.Width;
            Height = _size.Height;
        }

        /// <summary>
        /// Creates the connecting surface over the specified parent window.
        /// </summary>
        public static ConnectingSurface CreateConnectingSurface(IntPtr parent, int pid)
        {
            ConnectingSurface connectingSurface = null;
            Window parentWindow = new Window(parent);

            // For a window of class TabWindowClass, the value in its user-data slot is read back
            // as a window handle, and the surface follows that window instead.
            if (parentWindow.ClassName == "TabWindowClass")
            {
                int realParentHwnd = NativeMethods.User32.GetWindowLong(parentWindow.Handle,
                    GwlUserData);
                parentWindow = new Window(new IntPtr(realParentHwnd));
            }

            Point location = new Point(parentWindow.Location.X, parentWindow.Location.Y);
            Size size = new Size(parentWindow.Size.Width, parentWindow.Size.Height);

            // Bounds are multiplied by the scaling factors, so with a factor of 1.25 a left edge
            // at 100 becomes 125 and a width of 800 becomes 1000.
            location.X = location.X * Utils.ScalingFactorX;
            location.Y = location.Y * Utils.ScalingFactorY;
            size.Width = size.Width * Utils.ScalingFactorX;
            size.Height = size.Height * Utils.ScalingFactorY;

            ThreadStart watcherProc = null;

            using (var notify = new System.Threading.ManualResetEvent(false))
            {

                watcherProc = () =>
                {
                    connectingSurface = new ConnectingSurface(parentWindow, location, size, pid);

                    connectingSurface._loaderGif.AnimatedBitmap = Properties.Resources.loader;

                    connectingSurface.Show();
                    TraceInfo.Recording.WriteLine("ConnectingSurface displayed upon parent HWND {0}.", parent);
                    // Set is called before Dispatcher.Run blocks this thread, so the creating
                    // thread wakes with connectingSurface already assigned. The dispatcher loop
                    // then keeps the window alive and responsive.
                    notify.Set();

                    System.Windows.Threading.Dispatcher.Run();
                };

                System.Threading.Thread thread = new System.Threading.Thread(watcherProc);
                TraceInfo.SetTraceInfoName(thread, string.Format("ConnectingSurfaceThread For HWND {0}", parent));
                // The thread is a background thread so it does not keep the process alive, and it
                // is STA because WPF windows require that apartment.
                thread.IsBackground = true;
                thread.SetApartmentState(System.Threading.ApartmentState.STA);

                thread.Start();

                notify.WaitOne();
            }

            return connectingSurface;
        }

        #region Public Methods

        public bool ShowSilverlightConnectError()
        {
            // Do not call this on the surface's own dispatcher thread: WaitOne would block the
            // queued panel switch and the button clicks that release it. A new event is created on
            // each call, so only clicks made after this call can release the wait.
            _waiter = new System.Threading.AutoResetEvent(false);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                _connectContainer.Visibility = System.Windows.Visibility.Collapsed;
                _silverlightConnectError.Visibility = System.Windows.Visibility.Visible;
            }));

            _waiter.WaitOne();

            return _shouldRefresh;
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Hides the surface, then terminates the whole current process.
        /// </summary>
        private void btnDeleteItem_Click(Object sender, RoutedEventArgs e)
        {
            this.Hide();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        private void _cancelSLError_Click(object sender, RoutedEventArgs e)
        {
            _shouldRefresh = false;

            // _waiter stays null until ShowSilverlightConnectError has run, so a click before then
            // only records the choice.
            if (_waiter != null)
            {
                _waiter.Set();
            }
        }

        private void _refreshSLError_Click(object sender, RoutedEventArgs e)
        {
            _shouldRefresh = true;

            if (_waiter != null)
            {
                _waiter.Set();
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.ToString()));
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex, null);
            }
        }

        #endregion

        #region Fields

        private const int GwlHwndParent = -8;
        private const int GwlUserData = -21;

        private Window _parentWindow;
        private int _hostPid;
        private Point _location;
        private Size _size;
        private System.Threading.AutoResetEvent _waiter;
        private bool _shouldRefresh;

        #endregion
    }
}
