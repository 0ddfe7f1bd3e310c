using System;
using System.Windows;
using ArtOfTest.Common.Win32;
using System.Threading;
using System.Windows.Controls;
using ArtOfTest.Common.Win32.NativeMethods;
using System.Windows.Interop;
using System.Windows.Threading;


namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    // This surface is sitting on top of the remote-IE so the user can't
    // actually click on it
    /// <summary>
    /// Interaction logic for ConnectingSurface.xaml
    /// </summary>
    internal partial class ConnectingSurface : System.Windows.Window
    {
        /// <summary>
        /// The surface is owned by this window, so it stays above it and moves with it in z-order.
        /// </summary>
        ArtOfTest.Common.Win32.Window _parentWindow;
        int _hostPid;
        Point _location;
        Size _size;

        /// <summary>
        /// Private so callers go through CreateConnectingSurface, which builds the window on its
        /// own STA thread.
        /// </summary>
        private ConnectingSurface(ArtOfTest.Common.Win32.Window parent, Point location, Size size, int pid)
        {
            InitializeComponent();

            _parentWindow = parent;
            _location = location;
            _size = size;
            _hostPid = pid;

            ShowInTaskbar = false;
        }

        /// <summary>
        /// Runs once the HWND exists, the earliest point where the native owner and user data can
        /// be set.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            WindowInteropHelper wih = new WindowInteropHelper(this);
            // GWL_HWNDPARENT sets the owner of a top-level window, not its parent. Handle is
            // truncated to 32 bits here.
            User32.SetWindowLong(wih.Handle, User32.GWL_HWNDPARENT, _parentWindow.Handle.ToInt32());
            // Stores the host PID in the window's user data so other code can find which host this
            // surface belongs to.
            User32.SetWindowLong(wih.Handle, User32.GWL_USERDATA, _hostPid);

            // Covers exactly the parent's screen rectangle captured by the caller, so clicks on
            // the browser land on this surface.
            Left = _location.X;
            Top = _location.Y;
            Width = _size.Width;
            Height = _size.Height;
        }

        /// <summary>
        /// Blocks until the surface is shown on a new STA thread, then returns it. The caller ends
        /// it through its Dispatcher.
        /// </summary>
        public static ConnectingSurface CreateConnectingSurface(IntPtr parent, int pid)
        {
            ConnectingSurface connectingSurface = null;
           
            AutoResetEvent notify = new AutoResetEvent(false);
            ArtOfTest.Common.Win32.Window parentWindow = new ArtOfTest.Common.Win32.Window(parent);

            // TestStudio 2008.2 SP1 InternetExplorer 7 integration support:
            // In InternetExplorer 7, each TAB is a new process and the HWND passed is the HWND
            // of the TabWindow that is running the document, so we need to get the parentWindow
            // of the TabWindow, because that's where the document is located.
            if (parentWindow.ClassName == "TabWindowClass")
            {
                // For a TabWindowClass handle, the window to cover is the one whose handle is
                // stored in the tab's GWL_USERDATA.
                IntPtr parentWindowHandle = (IntPtr)User32.GetWindowLong(parentWindow.Handle, User32.GWL_USERDATA);
                parentWindow = new ArtOfTest.Common.Win32.Window(parentWindowHandle);
            }

            // Position and size are read once here; the surface does not follow later moves or
            // resizes of the browser.
            Point location = new Point(parentWindow.Location.X, parentWindow.Location.Y);
            Size size = new Size(parentWindow.Size.Width, parentWindow.Size.Height);
            
            // Run the connecting surface in a different UIThread than
            // the one calls this function such as the UIAutomation server thread.
            Thread thread = new Thread(delegate()
            {
                // First create this instance of the connecting surface
                connectingSurface = new ConnectingSurface(parentWindow, location, size, pid);
                // Show the surface
               
                connectingSurface.Show();   
                
                // Then signal to the init thread that the surface was created
                notify.Set();                    

                // Run the Dispatcher message pumping for this thread
                Dispatcher.Run();

            });
            // The name carries the original handle passed in, even when the tab's stored window is
            // covered instead.
            thread.Name = string.Format("ConnectingSurfaceThread For HWND '{0}'", parent);
            // Background, so a surface whose dispatcher never shuts down cannot keep the process
            // alive.
            thread.IsBackground = true;
            // WPF windows require an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();            

            // Wait untill the window is actually created
            notify.WaitOne();
                   
            // Not null here: the wait ends only after the thread has assigned it.
            return connectingSurface;
        }

        /// <summary>
        /// Hiding leaves the dispatcher thread running; only BeginInvokeShutdown ends it.
        /// </summary>
        void btnDeleteItem_Click(object sender, RoutedEventArgs e)
        {            
            this.Hide();
        }
    }
}
