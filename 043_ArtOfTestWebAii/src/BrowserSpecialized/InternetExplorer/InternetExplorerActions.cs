using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer
{
    /// <summary>
    /// Internet Explorer's side of the framework: what the add-on inside IE (ArtOfTest.InternetExplorer) asks of it,
    /// the document of an IE window and the code it loads into a new IE window.
    /// </summary>
    public partial class InternetExplorerActions : Actions
    {
        /// <summary>IID of MSHTML's IHTMLDocument2.</summary>
        private static Guid IID_IHTMLDocument2 = new Guid("332C4425-26CB-11D0-B483-00C04FD90119");

        private const uint SMTO_ABORTIFHUNG = 0x0002;

        public InternetExplorerActions(Browser browser)
            : base(browser)
        {
        }

        /// <summary>
        /// Connects a modal dialog that the page opened (showModalDialog) as a new browser: after initializationTime
        /// milliseconds it looks among the windows of the browser's process for the dialog frame (class ending in
        /// TridentDlgFrame) whose caption contains partialCaption, and asks the add-on in the browser to connect it
        /// (IEConnectDialog, with the dialog's handle); Manager.WaitForNewBrowserConnect then finds it.
        /// </summary>
        public void ConnectIEDialog(string partialCaption, int initializationTime)
        {
            Thread.Sleep(initializationTime);
            WindowManager windows = new WindowManager();
            windows.GetWindows(Browser.Window.OwnerProcess);
            foreach (Window window in windows.Items)
            {
                if (window.ClassName.EndsWith("TridentDlgFrame") && window.Caption.IndexOf(partialCaption ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Browser.Action(BrowserActionType.IEConnectDialog, window.Handle.ToInt32().ToString(System.Globalization.CultureInfo.InvariantCulture), null, false, false);
                    return;
                }
            }

            throw new InvalidOperationException(string.Format("No modal dialog with caption '{0}' is open in the browser.", partialCaption));
        }

        /// <summary>
        /// The add-on's entry point as the injector takes it: the assembly file (next to this one), '?', the class.
        /// </summary>
        public static string ArtOfTestPlugin
        {
            get
            {
                string folder = Path.GetDirectoryName(typeof(InternetExplorerActions).Assembly.Location);
                return Path.Combine(folder, "ArtOfTest.InternetExplorer.dll") + "?ArtOfTest.InternetExplorer.ArtOfTestPluginEntryPoint";
            }
        }

        /// <summary>
        /// The document shown in an IE window (a frame window or a dialog): asks its "Internet Explorer_Server" child
        /// for it (WM_HTML_GETOBJECT) until it answers or timeout milliseconds pass; null when none came in time. It
        /// comes back late bound, as MSHTML's IHTMLDocument2.
        /// </summary>
        public static dynamic WaitForDocument(IntPtr hwnd, int timeout)
        {
            uint getObject = RegisterWindowMessage("WM_HTML_GETOBJECT");
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                IntPtr server = FindServerWindow(hwnd);
                if (server != IntPtr.Zero)
                {
                    IntPtr result;
                    SendMessageTimeout(server, getObject, IntPtr.Zero, IntPtr.Zero, SMTO_ABORTIFHUNG, 1000, out result);
                    if (result != IntPtr.Zero)
                    {
                        object document;
                        if (ObjectFromLresult(result, ref IID_IHTMLDocument2, IntPtr.Zero, out document) == 0 && document != null)
                        {
                            return document;
                        }
                    }
                }

                Thread.Sleep(100);
            }
            while (watch.ElapsedMilliseconds < timeout);

            return null;
        }

        /// <summary>
        /// Loads code (an assembly file, '?', the entry class) into the process of a new IE window, with the pipe and
        /// process id it connects back with, and calls done when it is in. The injector that loads managed code into
        /// another process is native code that is not part of this build, so this refuses.
        /// </summary>
        public static void BeginAsyncInjection(Window window, string code, string pipeName, string pid, Action done)
        {
            throw new NotSupportedException("Loading code into another Internet Explorer process needs the native injector, which is not part of this build.");
        }

        /// <summary>
        /// The window that shows the page inside an IE window (its "Internet Explorer_Server" child), waited for at most
        /// timeout milliseconds; null when there is none.
        /// </summary>
        public static Window GetIEContentWindowServer(Window window, int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                IntPtr server = FindServerWindow(window.Handle);
                if (server != IntPtr.Zero)
                {
                    return new Window(server);
                }

                if (watch.ElapsedMilliseconds >= timeout)
                {
                    return null;
                }

                Thread.Sleep(100);
            }
        }

        private static IntPtr FindServerWindow(IntPtr hwnd)
        {
            IntPtr found = IntPtr.Zero;
            StringBuilder className = new StringBuilder(256);
            EnumChildWindows(hwnd, (child, lParam) =>
            {
                className.Length = 0;
                GetClassName(child, className, className.Capacity);
                if (className.ToString() == "Internet Explorer_Server")
                {
                    found = child;
                    return false;
                }
                return true;
            }, IntPtr.Zero);
            return found;
        }

        private delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, uint fuFlags, uint uTimeout, out IntPtr lpdwResult);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("oleacc.dll")]
        private static extern int ObjectFromLresult(IntPtr lResult, [In] ref Guid riid, IntPtr wParam, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
}
