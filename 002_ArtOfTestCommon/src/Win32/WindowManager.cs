using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Enumerates the windows in the system into
    /// a window collection.  This class can only enumerate the top level windows.
    /// </summary>
    /// <seealso cref="Window" />
    /// <remarks>
    /// Once it has been populated with <see cref="WindowCollection" /> you
    /// you can operate on the appropriate lisitings.
    /// </remarks>
    public class WindowManager
    {
        /// <summary>
        /// Internal storage of the IE tab window class name.
        /// </summary>
        internal const string IE_TABWINDOW_CLASS = "TabWindowClass";

        /// <summary>
        /// Internal storage of the IE Frame class name.
        /// </summary>
        internal const string IE_FRAME = "IEFrame";

        /// <summary>
        /// Internal storage of the window collection object.
        /// </summary>
        private WindowCollection _items;

        /// <summary>
        /// The handle to the aot connector dll
        /// </summary>
        static IntPtr _connector = IntPtr.Zero;

        /// <summary>
        /// The delegate that will act as the hook callback proc.
        /// </summary>
        static NativeMethods.HookProc _proc = null;

        /// <summary>
        /// The message id that will be used to verify that it's the connector that
        /// generated the message we are receiving.
        /// </summary>
        static uint _loadCLRMsg = NativeMethods.User32.RegisterWindowMessage("ArtOfTest.Connector.LoadCLRMsg");

        /// <summary>
        /// The name of the connector dll
        /// </summary>
        static string _aot_connector_dll = "ArtOfTest.Connector.dll";

        /// <summary>
        /// The name of the exported method used to hook the dll.
        /// </summary>
        static string _hook_proc = "_HookProc@12";

        /// <summary>
        /// Internal storage of whether or not only visible windows are to be enumerated.
        /// </summary>
        private bool _visibleWindowsOnly;

        /// <summary>
        /// Handle to the hook proc.
        /// </summary>
        static GCHandle _procHandle;

        /// <summary>
        /// Default constructor, initializes the object.
        /// </summary>
        public WindowManager()
        {
            _items = new WindowCollection();
        }

        /// <summary>
        /// Returns the <see cref="WindowCollection" /> collection.
        /// </summary>
        public WindowCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets whether window enumeration will be based
        /// on visible windows or all windows.
        /// </summary>
        public bool VisibleWindowsOnly
        {
            get { return _visibleWindowsOnly; }
            set { _visibleWindowsOnly = value; }
        }

        /// <summary>
        /// Retrieves all top level parent windows currently open on the system.
        /// </summary>
        /// <remarks>
        /// <newpara>
        /// Good to know:
        /// </newpara>
        /// <newpara>
        /// <strong>Logic</strong>
        /// -- Calls the Win32 EnumWindows API call.
        /// </newpara>
        /// </remarks>
        public void GetWindows()
        {
            // Each GetWindows overload clears first, so Items holds only the result of the latest
            // enumeration.
            _items.Clear();
            // The callback delegate only has to stay alive for the duration of this call, because
            // EnumWindows is synchronous.
            NativeMethods.User32.EnumWindows(new NativeMethods.EnumWindowsProc(WindowEnum), new IntPtr());
        }

        /// <summary>
        /// Populates the window collection with all windows directly on the window specified.
        /// </summary>
        /// <param name="parentHwnd">the parent hwnd on which to enumerate directly underneath it</param>
        public void GetWindows(IntPtr parentHwnd)
        {
            _items.Clear();
            this.AppendWindows(parentHwnd);
        }

        /// <summary>
        /// Retrieves all top level parent windows on the system for a given process.
        /// </summary>
        /// <param name="process">The process to retrieve root windows for.</param>
        /// <remarks>
        /// <newpara>
        /// Good to know:
        /// </newpara>
        /// <newpara>
        /// <strong>Logic</strong>
        /// -- Calls the Win32 EnumThreadWindows API call for each thread of the process.
        /// </newpara>
        /// </remarks>
        public void GetWindows(Process process)
        {
            _items.Clear();
            // A process can own top-level windows on more than one thread, so every thread is
            // enumerated. Windows are appended in thread order.
            foreach (ProcessThread thread in process.Threads)
            {
                NativeMethods.User32.EnumThreadWindows(thread.Id, new NativeMethods.EnumThreadProc(WindowThreadEnum), new IntPtr());
            }
        }

        /// <summary>
        /// Retrieves all child windows recursively given a window
        /// </summary>
        /// <param name="process">The process to retrieve recursive windows for.</param>
        public void GetAllWindows(Process process)
        {
            GetWindows(process);

            // Works on a snapshot, because AppendWindows adds to Items while the loop runs.
            // Iterating Items directly would be changed mid-loop.
            List<Window> windowList = this.Items.GetList();

            foreach (Window w in windowList)
            {
                // EnumChildWindows already visits all descendants, not only direct children. A
                // window can therefore be added more than once if it lies under several enumerated
                // parents.
                AppendWindows(w.Handle);
            }
        }

        /// <summary>
        /// Enumerates all child windows directly under a parent window.
        /// </summary>
        /// <param name="parentHwnd">The parent hwnd to enumerate directly underneath.</param>
        public void AppendWindows(IntPtr parentHwnd)
        {
            // Does not clear Items, so the results are appended to whatever the last enumeration
            // left there.
            NativeMethods.User32.EnumChildWindows(parentHwnd, new NativeMethods.EnumWindowsProc(WindowEnum), new IntPtr());
        }

        /// <summary>
        /// A thread enumeration callback
        /// </summary>
        /// <param name="window">Window handle.</param>
        /// <param name="lParam">Callback parameter.</param>
        /// <returns>True to continue enumerating.</returns>
        private bool WindowThreadEnum(IntPtr window, IntPtr lParam)
        {
            // When VisibleWindowsOnly is false, every window is kept. IsWindowVisible is nonzero
            // only if the window and all its ancestors have the visible style.
            if (!_visibleWindowsOnly || (_visibleWindowsOnly && NativeMethods.User32.IsWindowVisible(window) != 0))
            {
                _items.Add(window);
            }

            // Returning true keeps the enumeration going, so every window is visited.
            return true;
        }

        /// <summary>
        /// A window enumeration callback
        /// </summary>
        /// <param name="window">Window handle.</param>
        /// <param name="lParam">Callback parameter.</param>
        /// <returns>True to continue enumerating.</returns>
        private bool WindowEnum(IntPtr window, Int32 lParam)
        {
            if (!_visibleWindowsOnly || (_visibleWindowsOnly && NativeMethods.User32.IsWindowVisible(window) != 0))
            {
                _items.Add(window);
            }

            return true;
        }

        /// <summary>
        /// Finds all child windows of the parent window that matches
        /// one of the given the class names.  This search is recursive.
        /// </summary>
        /// <param name="parentHwnd">
        /// Parent window whose child windows are to be processed. Specify
        /// <see cref="IntPtr.Zero" /> to find all top level windows.
        /// </param>
        /// <param name="classNames">
        /// Window class names.  If you want to find all class names,
        /// pass <see langword="null" />.
        /// </param>
        /// <param name="delaySearchPeriod">
        /// Delayed search period in milliseconds. Typically, this is <c>0</c>.
        /// </param>
        /// <returns>
        /// A generic list window objects of windows having matching 
        /// class names as the one given in <paramref name="classNames" /> array or
        /// <see langword="null" /> if no matching windows found.
        /// </returns>
        public static IList<Window> FindWindowsRecursively(IntPtr parentHwnd, List<string> classNames, Int32 delaySearchPeriod)
        {
            // A zero delay skips the sleep entirely; negative values are rejected before any
            // enumeration starts.
            if (delaySearchPeriod < 0)
            {
                throw new ArgumentException("Delay search period can't be negative.", "delaySearchPeriod");
            }
            else if (delaySearchPeriod > 0)
            {
                Thread.Sleep(delaySearchPeriod);
            }

            // Always returns a list, which is empty rather than null when nothing matches.
            List<Window> foundWindow = new List<Window>();
            FindWindowsRecursivelyHelper(parentHwnd, classNames, foundWindow);
            return foundWindow;
        }

        /// <summary>
        /// Finds all child windows of the parent window that matches
        /// one of the given the class names.  This search is recursive.
        /// </summary>
        /// <param name="parentHwnd">
        /// Parent window whose child windows are to be processed. Specify
        /// <see cref="IntPtr.Zero" /> to find all top level windows.
        /// </param>
        /// <param name="classNames">
        /// Window class names.  If you want to find all class names,
        /// pass <see langword="null" />.
        /// </param>
        /// <param name="found">A generic list window objects 
        /// of windows having matching class names as the one given 
        /// in <paramref name="classNames" /> array</param>
        private static void FindWindowsRecursivelyHelper(IntPtr parentHwnd, List<string> classNames, List<Window> found)
        {
            // Uses a fresh manager at each level, so a recursive call cannot clear the Items being
            // iterated by its caller.
            WindowManager wm = new WindowManager();
            wm.GetWindows(parentHwnd);
            foreach (Window win in wm.Items)
            {
                // Matching ignores case and culture. Recursion continues under both matching and
                // non-matching windows, so nested matches are also found.
                if (classNames.Contains(win.ClassName, StringComparer.OrdinalIgnoreCase) == true)
                {
                    found.Add(win);
                }
                FindWindowsRecursivelyHelper(win.Handle, classNames, found);
            }
        }

        /// <summary>
        /// Finds the window whose class name matches the given window class name.
        /// This search is recursive -- that is, it not only searches the immediate
        /// child windows of the parent window but all of its descendent windows.
        /// </summary>
        /// <param name="parentHwnd">
        /// Parent window whose child windows are to be processed. Specify
        /// <see cref="IntPtr.Zero" /> to find all top level windows.
        /// </param>
        /// <param name="className">Class name of the window to be found. Specify
        /// <see langword="null" /> if unknown.
        /// </param>       
        /// <param name="delaySearchPeriod">
        /// Delayed search period in milliseconds. Typically, this is <c>0</c>.
        /// </param>
        /// <returns>
        /// A reference to a non-disposed <see cref="Window" /> object <em>or</em>
        /// <see langword="null" /> if the window was not found.
        /// </returns>
        public static Window FindWindowRecursively(IntPtr parentHwnd, string className, int delaySearchPeriod)
        {
            // Each call has its own manager, so the recursive search below cannot disturb this
            // level's Items.
            WindowManager wm = new WindowManager();
            Window window = null;

            if (delaySearchPeriod < 0)
            {
                throw new ArgumentException("Delay search period can't be negative.", "delaySearchPeriod");
            }
            else if (delaySearchPeriod > 0)
            {
                Thread.Sleep(delaySearchPeriod);
            }

            wm.GetWindows(parentHwnd);

            // A zero parent means top-level windows. EnumWindows is used in that case because
            // EnumChildWindows with a null parent behaves differently.
            if (parentHwnd == IntPtr.Zero)
            {
                wm.GetWindows();
            }
            else
            {
                wm.GetWindows(parentHwnd);
            }

            foreach (Window win in wm.Items)
            {
                // Depth-first: the first match in enumeration order wins, whether it is at this
                // level or below an earlier sibling.
                if (win.ClassName.Equals(className, StringComparison.OrdinalIgnoreCase))
                {
                    window = win;
                    break;
                }
                else
                {
                    // The delay is applied only at the outermost call; recursive calls pass 0.
                    window = FindWindowRecursively(win.Handle, className, 0);

                    if (window != null)
                    {
                        break;
                    }
                }
            }

            return window;
        }

        /// <summary>
        /// Finds the window whose caption name matches the given window caption name.
        /// This search is recursive -- that is, it not only searches the immediate
        /// child windows of the parent window but all of its descendent windows.
        /// </summary>
        /// <param name="parentHwnd">
        /// Parent window whose child windows are to be processed. Specify
        /// <see cref="IntPtr.Zero" /> to find all top level windows.
        /// </param>
        /// <param name="caption">Caption name of the window to be found. Specify
        /// <see langword="null" /> if unknown.
        /// </param>        
        /// <param name="delaySearchPeriod">
        /// Delayed search period in milliseconds. Typically, this is <c>0</c>.
        /// </param>
        /// <param name="partialCaption">Indicates whether partial captions are allowed.</param>
        /// <returns>
        /// A reference to a non-disposed <see cref="Window" /> object <em>or</em>
        /// <see langword="null" /> if the window was not found.
        /// </returns>
        public static Window FindWindowRecursively(IntPtr parentHwnd, string caption, bool partialCaption, Int32 delaySearchPeriod)
        {
            WindowManager wm = new WindowManager();
            Window window = null;

            if (delaySearchPeriod < 0)
            {
                throw new ArgumentException("Delay search period can't be negative.", "delaySearchPeriod");
            }
            else if (delaySearchPeriod > 0)
            {
                Thread.Sleep(delaySearchPeriod);
            }

            if (parentHwnd == IntPtr.Zero)
            {
                wm.GetWindows();
            }
            else
            {
                wm.GetWindows(parentHwnd);
            }

            foreach (Window win in wm.Items)
            {
                // When the caption is null or empty, nothing matches at any level, so the search
                // visits the whole tree and returns null.
                if (!string.IsNullOrEmpty(caption))
                {
                    if (partialCaption)
                    {
                        // Partial match is a case-insensitive substring test, so "note" matches
                        // "Untitled - Notepad".
                        if (win.Caption.IndexOf(caption, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            window = win;
                            break;
                        }
                    }
                    else if (win.Caption.Equals(caption, StringComparison.OrdinalIgnoreCase))
                    {
                        window = win;
                        break;
                    }
                }

                window = FindWindowRecursively(win.Handle, caption, partialCaption, 0);

                if (window != null)
                {
                    break;
                }
            }

            return window;
        }

        /// <summary>
        /// Returns all the instaces of IE that are open.
        /// </summary>
        public static List<Window> IEInstances
        {
            get
            {
                // The list is rebuilt on every get, so each access re-enumerates the processes.
                List<Window> instances = new List<Window>();

                // Matches the process name without ".exe". Only windows whose class is exactly
                // IEFrame (case-sensitive) are added.
                foreach (Process p in Process.GetProcessesByName("iexplore"))
                {
                    foreach (ProcessThread th in p.Threads)
                    {
                        int threadID = th.Id;

                        // The lambda captures instances, and EnumThreadWindows calls it
                        // synchronously on this thread.
                        NativeMethods.EnumThreadProc pCallback = 
                            new NativeMethods.EnumThreadProc((hWnd, lParam) =>
                            {
                                Window w = new Window(hWnd);

                                if (w.ClassName == IE_FRAME)
                                {
                                    instances.Add(w);
                                }
                                return true;
                            });

                        NativeMethods.User32.EnumThreadWindows(threadID, pCallback, IntPtr.Zero);
                    }
                }

                return instances;
            }
        }

        /// <summary>
        /// Tiles two windows on the visivle display 
        /// search
        /// </summary>
        /// <param name="window1">window 1 to tile</param>
        /// <param name="window2">Window 2 to tile</param>
        /// <param name="option">horizontial or vertical placement of windows</param>
        /// <param name="window1MinSize">Min size of window 1</param>
        public static void TileWindows(Window window1, Window window2, TileWindowsOption option, Size window1MinSize)
        {
            // Uses the working area, which excludes the taskbar, of the screen under the cursor.
            Rectangle workingArea = GetActiveScreen().WorkingArea;
            // The halves are integer-divided, so an odd width leaves one pixel unassigned. For
            // example, 1921 gives two halves of 960.
            int width = (workingArea.Width / 2);
            Rectangle workingArea1 = new Rectangle(workingArea.Left, workingArea.Top, width, workingArea.Height);
            Rectangle workingArea2 = new Rectangle(workingArea.Left + width, workingArea.Top, width, workingArea.Height);

            if (option == TileWindowsOption.FirstWindowLeft)
            {
                //* determine if window 1 is big enough for its min size
                Rectangle w1Rectangle = RecommendSize(workingArea1, window1MinSize);
                // The second window starts where the first window ends and takes the remaining
                // width. If the minimum width is larger than the area, that width goes to zero or
                // below.
                workingArea2.X = w1Rectangle.Right;
                workingArea2.Width = (workingArea.Width - w1Rectangle.Width);

                window1.Move(w1Rectangle, true);
                window2.Move(workingArea2, true);
            }
            else //* vertical
            {
                // This branch places window1 in the right half's recommended rectangle and window2
                // in the remaining left part. For example, with a 1920 area and a minimum width of
                // 1000, window2 gets 920 and window1 starts at x=920.
                Rectangle w2Rectangle = RecommendSize(workingArea2, window1MinSize);
                workingArea1.Width = (workingArea.Width - w2Rectangle.Width);
                w2Rectangle.X = workingArea1.Right;

                window1.Move(w2Rectangle, true);
                window2.Move(workingArea1, true);
            }
        }

        /// <summary>
        /// Finds the "Active" sceen, one that curor is over
        /// </summary>
        /// <returns>The active screen, default is primary screen</returns>
        public static Screen GetActiveScreen()
        {
            // With a single monitor there is no lookup; the primary screen is always used.
            bool multipleMonitors = (Screen.AllScreens.Length > 1);
            Screen activeScreen = Screen.PrimaryScreen;

            if (multipleMonitors)
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    // If the cursor lies outside every working area, for instance over a taskbar,
                    // the primary screen is kept. If areas overlapped, the last matching screen
                    // would win.
                    if (screen.WorkingArea.Contains(Cursor.Position))
                    {
                        activeScreen = screen;
                    }
                }
            }

            return activeScreen;
        }

        /// <summary>
        /// Calculates the center point of a given rectangle size based on an area, 
        /// used to get a relative top left of the location the rect should start at.
        /// </summary>
        /// <param name="sizeToCenter">Size to inset in the "area"</param>
        /// <param name="areaToCenterIn">The total area to fit the rest in</param>
        /// <returns>a relative point to center the given size coords in</returns>
        public static Point CenterSize(Size sizeToCenter, Rectangle areaToCenterIn)
        {
            int x = 0;
            int y = 0;
            // Gives the top-left point for centring, not the centre itself. For example, a 200x100
            // size in (0,0,800,600) gives (300,250).
            Point center = new Point(areaToCenterIn.X + areaToCenterIn.Width / 2, areaToCenterIn.Y + areaToCenterIn.Height / 2);

            x = center.X - sizeToCenter.Width / 2;
            y = center.Y - sizeToCenter.Height / 2;

            return new Point(x, y);
        }

        /// <summary>
        /// Returns a recormend size based on given rectangle, and a min size
        /// this assumes "largest" value is preferred in the event touple sizes
        /// are passed in
        /// </summary>
        /// <remarks>if our min size is 100x100 and our desired rect is 50x50
        /// we will return a rectangle of 100x100
        /// </remarks>
        /// <param name="desiredSize">the size we want</param>
        /// <param name="minSize">the min size we want to check against</param>
        /// <returns>the recormended rectangle based on "Min" values in touples</returns>
        public static Rectangle RecommendSize(Rectangle desiredSize, Size minSize)
        {
            // Size.Empty is 0x0, so passing it leaves the rectangle unchanged. The position is
            // never altered, only the width and height grow.
            if (minSize != Size.Empty)
            {
                if (desiredSize.Width < minSize.Width)
                {
                    desiredSize.Width = minSize.Width;
                }
                if (desiredSize.Height < minSize.Height)
                {
                    desiredSize.Height = minSize.Height;
                }
            }

            return desiredSize;
        }

        /// <summary>
        /// Overload we will use to call into unmanaged code through the
        /// AOT Connector
        /// </summary>
        /// <param name="handle">the window handle that we are going to attach to</param>
        /// <param name="findTabWindow">whether we look for a child "TabWindowClass" or not</param>
        /// <param name="loadClr">whether we want to load the CLR up in this window or not</param>
        internal static void Attach(ref IntPtr handle, bool findTabWindow, bool loadClr)
        {
            IntPtr hookId = IntPtr.Zero;

            Attach(ref handle, findTabWindow, loadClr, ref hookId);
        }

        /// <summary>
        /// Overload to use when we have the hookId we want to track in this instance
        /// </summary>
        /// <param name="handle">the window handle that we are going to attach to</param>
        /// <param name="findTabWindow">whether we look for a child "TabWindowClass" or not</param>
        /// <param name="loadClr">whether we want to load the CLR up in this window or not</param>
        /// <param name="hookId">our hook id for this instance</param>
        internal static void Attach(ref IntPtr handle, bool findTabWindow, bool loadClr, ref IntPtr hookId)
        {
            //* We need to use the AOT connector for CallWndProc Hooks
            if (_connector == System.IntPtr.Zero)
            {
                TraceInfo.Window.WriteLine("Locating " + _aot_connector_dll);

                // The connector path comes from the registry install location. If the value is
                // missing, Path.Combine throws below before LoadLibrary is reached.
                string installPath = RegistryConstants.FrameworkInstallPath;
                string baseDir = System.IO.Path.Combine(installPath, "Bin");
                string dll = System.IO.Path.Combine(baseDir, _aot_connector_dll);

                TraceInfo.Window.WriteLine("Loading " + dll);
                // Loads the library into this process as well, because SetWindowsHookEx needs a
                // module handle that contains the hook procedure in order to inject it into the
                // target thread.
                _connector = NativeMethods.Kernel32.LoadLibrary(dll);

                if (_connector == System.IntPtr.Zero)
                {
                    throw new System.DllNotFoundException("Unable to load " + dll);
                }
            }

            if (_proc == null)
            {
                TraceInfo.Window.WriteLine("Loading " + _hook_proc + "");
                // The resulting delegate is never invoked from managed code. It is passed back so
                // that the marshaller can hand the native address to SetWindowsHookEx.
                IntPtr ptr = NativeMethods.Kernel32.GetProcAddress(_connector, _hook_proc);
                // GetDelegateForFunctionPointer throws on a null pointer rather than returning
                // null, so a missing export fails here.
                _proc = (NativeMethods.HookProc)Marshal.GetDelegateForFunctionPointer(ptr, typeof(NativeMethods.HookProc));

                if (_proc == null)
                {
                    throw new MissingMethodException("Unable to load " + _hook_proc + "from " + _aot_connector_dll);
                }

                _procHandle = GCHandle.Alloc(_proc);
            }

            //* IE requires a different hook proc, in which we need to find
            //* the child tab window that was created.  This way the hook
            //* handler can be run and appdomain created in that thread instead
            //* of the main IE thread.
            if (findTabWindow)
            {
                // The lambda updates a copy, and it is written back only after the wait, because a
                // ref parameter cannot be captured in a lambda.
                IntPtr tmpHandle = handle;

                // Polls for up to 5000 ms at 500 ms intervals. If no tab window appears, handle
                // keeps the frame window, and the hook is placed on that thread.
                WaitSync ws = new WaitSync(5000, 500);

                Predicate<object> tabWindowFinder = 
                    (object o) =>
                    {
                        Window tabWindow = WindowManager.FindWindowRecursively(tmpHandle, WindowManager.IE_TABWINDOW_CLASS, 0);

                        if (tabWindow != null && tabWindow.Handle != IntPtr.Zero)
                        {
                            tmpHandle = tabWindow.Handle;
                            return true;
                        }

                        return false;
                    };

                ws.For(tabWindowFinder, null, 5000);

                handle = tmpHandle;
            }

            TraceInfo.Window.WriteLine("Hooking window " + handle.ToString());
            int dummyProcId;
            // WH_CALLWNDPROC hooks a single thread: the one that owns handle, found after the tab
            // window substitution above.
            hookId = NativeMethods.User32.SetWindowsHookEx(
                NativeMethods.HookType.WH_CALLWNDPROC,
                _proc,
                _connector,
                NativeMethods.User32.GetWindowThreadProcessId(handle, out dummyProcId));

            if (hookId == IntPtr.Zero)
            {
                throw new ApplicationException("Unable to attach hook to window");
            }

            if (loadClr)
            {
                TraceInfo.Window.WriteLine("Starting up the .NET runtime");
                // SendMessage blocks until the hooked thread has handled the message, so the
                // runtime load has happened (or failed) before Attach returns.
                NativeMethods.User32.SendMessage(handle, _loadCLRMsg, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Loads a managed agent into the thread that owns the window: the connector is hooked into
        /// that thread and, through a WM_COPYDATA whose wParam is the LoadCLR message id, asked to
        /// start the .NET runtime there and call the agent's static "int method(string argument)".
        /// The data is "assemblyPath|typeName|methodName|argument".
        /// </summary>
        internal static void LoadAgent(IntPtr handle, string assemblyPath, string typeName, string methodName, string argument)
        {
            IntPtr hookId = IntPtr.Zero;
            Attach(ref handle, false, false, ref hookId);

            NativeMethods.COPYDATASTRUCT data = new NativeMethods.COPYDATASTRUCT();
            data.lpData = string.Join("|", assemblyPath, typeName, methodName, argument);
            data.cbData = (data.lpData.Length + 1) * 2;
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeMethods.COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(data, lParam, false);
                TraceInfo.Window.WriteLine("Loading the agent " + assemblyPath + " into window " + handle.ToString());
                // SendMessage returns once the hooked thread has run the agent's entry point.
                NativeMethods.User32.SendMessage(handle, NativeMethods.User32.WM_COPYDATA, new IntPtr(_loadCLRMsg), lParam);
            }
            finally
            {
                Marshal.DestroyStructure(lParam, typeof(NativeMethods.COPYDATASTRUCT));
                Marshal.FreeHGlobal(lParam);
                UnAttach(hookId);
            }
        }

        /// <summary>
        /// Unhooks from an existing hook.
        /// </summary>
        internal static void UnAttach(IntPtr hookId)
        {
            // The return value of UnhookWindowsHookEx is ignored. The connector library and the
            // pinned delegate remain loaded for later Attach calls.
            NativeMethods.User32.UnhookWindowsHookEx(hookId);
        }
    }
}
