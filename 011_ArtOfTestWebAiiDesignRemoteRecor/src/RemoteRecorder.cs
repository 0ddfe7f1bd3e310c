/*
 * Attaches a recorder to an Internet Explorer window from inside that window's process and
 * connects it to the recording host over a WCF named-pipe binding. ConnectInternal parses the
 * connection string, covers the browser with a ConnectingSurface while it works, loads the web
 * package once, and, for a window not yet in the static AttachedHWNDS table, creates a
 * RemoteRecorder, sets its site and runs ie_DocumentComplete directly. ie_DocumentComplete adds
 * the window to the table, fetches settings, creates and binds the surface manager and registers
 * with the host. _ie_OnQuit reverses this, first recording a dialog-close descriptor when
 * `_recordClose` is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using mshtml;
using System.Windows.Threading;
using System.Windows.Interop;
using ArtOfTest.ShDocVw;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Telerik.TestingFramework.Interop.Win32;


using Keys = System.Windows.Forms.Keys;


namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    public partial class RemoteRecorder : InternetExplorerHtmlRecorderHostEventCallbacks
    {
        #region Dll Imports

        /// <summary>
        /// Declares urlmon's function that turns an Internet Explorer feature on or off, with
        /// dwFlags passed as a 32-bit unsigned value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("urlmon.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        public static extern int CoInternetSetFeatureEnabled(INTERNETFEATURELIST FeatureEntry, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int dwFlags, bool fEnable);

        #endregion
        
        #region Globals

        /// <summary>
        /// Maps a window handle, as an int, to its recorder; entries are added in
        /// ie_DocumentComplete and removed in _ie_OnQuit, and ConnectInternal reads the table under
        /// s_obj_lock.
        /// </summary>
        static Dictionary<int, RemoteRecorder> _attachedHWNDS = new Dictionary<int, RemoteRecorder>();
        static readonly Object s_obj_lock = new Object();
        #endregion

        #region Class Members and Constructor

        private RecorderHostClient _host;
        private int _hostId;
        private System.ServiceModel.NetNamedPipeBinding _binding;
        private RecordingSurfaceType _type = RecordingSurfaceType.Native;
        private WebBrowserClass _ie;
        /// <summary>
        /// Zero means the table key comes from `_ie.HWND` instead of an explicit handle.
        /// </summary>
        private IntPtr _hwnd = IntPtr.Zero;
        /// <summary>
        /// Loaded lazily by LoadPackage on the first connect; it stays null if loading fails, so a
        /// later connect tries again.
        /// </summary>
        static ITestStudioPkg s_webPkg = null;

        public static Dictionary<int, RemoteRecorder> AttachedHWNDS
        {
            get { return _attachedHWNDS; }
        }

        internal RemoteRecorder(RecordingSurfaceType type, IntPtr hwnd)
        {
            _type = type;
            _hwnd = hwnd;

            // Increased the reader quotas to allow specialized descriptors
            // to be serialized through WCF
            _binding = new System.ServiceModel.NetNamedPipeBinding(System.ServiceModel.NetNamedPipeSecurityMode.None);
            // Unbounded send and receive timeouts keep the channel to the host from being closed
            // during long idle periods of a recording session.
            _binding.ReceiveTimeout = System.TimeSpan.MaxValue;
            _binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            _binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            _binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            _binding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            _binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            _binding.MaxReceivedMessageSize = Int32.MaxValue;
            _binding.MaxBufferPoolSize = Int64.MaxValue;
            _binding.SendTimeout = System.TimeSpan.MaxValue;

            // HtmlPopup surfaces always record a close when the browser quits; other types may
            // turn this on later in ie_DocumentComplete.
            if (type == RecordingSurfaceType.HtmlPopup)
            {
                _recordClose = true;
            }

            TraceInfo.Recording.WriteLine("Set NetNamedPipeBinding Successful");
        }
        
        private void _ie_OnQuit()
        {
            TraceInfo.Recording.StartFunctionScope();
            // Uses the same key expression as ie_DocumentComplete, so the removal matches the
            // entry that was added: the explicit handle if it is nonzero, otherwise the browser's
            // HWND.
            int hwnd = (_hwnd != IntPtr.Zero) ? _hwnd.ToInt32() : _ie.HWND;
            if (_attachedHWNDS.ContainsKey(hwnd))
            {
                // The close descriptor uses the browser's current URL and is sent before the
                // surface is unbound, while `_host` and `_ie` are still usable.
                if (_recordClose)
                {
                    TraceInfo.Recording.WriteLine("Recording Close Descriptor");
                    _host.RecordDescriptorsInProject(
                        new AutomationDescriptor[] { new HtmlDialogHandlerDescriptor(_ie.LocationURL, HandleState.Close) }, 
                        false, 
                        new System.Drawing.Rectangle[] { });
                }

                // Don't need to call Host.UnRegisterInstance, since Host will be closed as part of this.
                TraceInfo.Recording.WriteLine("Unbinding RSM");
                _rsm.UnBind();
                _rsm = null;

                try
                {
                    TraceInfo.Recording.WriteLine(string.Format("Removing HWND {0}", hwnd));
                    _attachedHWNDS.Remove(hwnd);
                }
                catch (AccessViolationException)
                {
                    // Sometimes when the host is about to close, it tries to clean up
                    // the test project temp folder, then it comes here, and due to some
                    // race it gets an access violation exception, so we ignore and assume the
                    // host clean up process is overriding all...
                }
            }
            
            TraceInfo.Recording.EndFunctionScope();
        }

        internal void ie_DocumentComplete(object pDisp, ref object URL)
        {
            TraceInfo.Recording.StartFunctionScope();
            int hwnd = (_hwnd != IntPtr.Zero) ? _hwnd.ToInt32() : _ie.HWND;
            // A second document for a key that is already present is not attached; the user gets
            // an error dialog instead.
            if (!_attachedHWNDS.ContainsKey(hwnd))
            {
                TraceInfo.Recording.WriteLine(string.Format("Adding HWND {0}", hwnd));
                _attachedHWNDS.Add(hwnd, this);

                // Lets the host request close recording even for surface types other than
                // HtmlPopup.
                if(_host.GetAnticipateState() == HostPopupAnticipateState.Close)
                {
                    _recordClose = true;
                }

                TraceInfo.Recording.WriteLine("Get UserSettings from host");
                this._userSettings = _host.GetUserSettings();

                TraceInfo.Recording.WriteLine("Create RSM");

                // Settings must be fetched before this call because the manager is created with
                // them; the result must be the web manager type, or the cast throws.
                _rsm = (WebRecordingSurfaceManager)s_webPkg.CreateRecordingSurfaceManager(
                    _type,
                    _host,
                    _userSettings); 

                TraceInfo.Recording.WriteLine("Call RSM.Bind");
                // The manager is bound to the window before the instance is registered with the
                // host.
                _rsm.Bind(new IntPtr(hwnd), _ie, _hostId);

                TraceInfo.Recording.WriteLine("Call Host.RegisterInstance");
                _host.RegisterInstance(0, TestType.Web);

            }
            else
            {
                MessageBoxes.ShowErrorDialog("Only one recorder window is supported per-process. No recorder will be attached to new document", System.Windows.Forms.MessageBoxButtons.OK);
            }

            TraceInfo.Recording.EndFunctionScope();
        }

        /// <summary>
        /// Internal helper method
        /// </summary>
        /// <param name="hwndString"></param>
        /// <param name="type"></param>
        internal static void ConnectInternal(string hwndString, RecordingSurfaceType type)
        {           
            // The lock serializes whole connect attempts, including the wait for the document, so
            // two connects never check and fill the table at the same time.
            lock (s_obj_lock)
            {
                // Will contain 3 components: OwnerHWND:PID:RemoteRecorderDialogHWND
                int iIndex = hwndString.IndexOf(":");
                // The owner is the text before the first colon and pid is everything after the
                // second; for "100:200:300" the owner is 100 and pid is 300, and the middle field
                // is not parsed. A string with no colon fails in Substring, and one with a single
                // colon fails in Int32.Parse.
                int iIndex2 = hwndString.IndexOf(":", iIndex + 1);            
                IntPtr ptrOwner = new System.IntPtr(Int32.Parse(hwndString.Substring(0, iIndex))); // Owner is at the very beginning
                int pid = Int32.Parse(hwndString.Substring(iIndex2 + 1));
                
                // The surface is created before the try block so the finally block can always shut
                // it down.
                ConnectingSurface connectingSurface = ConnectingSurface.CreateConnectingSurface(ptrOwner, pid);
                try
                {
                    if (s_webPkg == null)
                    {
                        LoadPackage();
                    }                                      

                    // For a window that is already attached, nothing is created and only the
                    // surface is shut down.
                    if (!RemoteRecorder.AttachedHWNDS.ContainsKey(ptrOwner.ToInt32()))
                    {
                        // From IE major version 9 the owner handle is always used as the key; on
                        // older versions only the Silverlight desktop type keeps it, and the
                        // others pass zero so the browser's HWND is used.
                        RemoteRecorder recorder;
                        // Win7 optimized for IE9
                        if (InternetExplorerActions.MajorVersion >= 9)
                        {
                            recorder = new RemoteRecorder(type, ptrOwner);
                        }
                        else
                        {
                            recorder = new RemoteRecorder(type, (type == RecordingSurfaceType.SilverlightDesktopApplication) ? ptrOwner : IntPtr.Zero);
                        }

                        // set the IWebBrowser object for events and attach a document
                        dynamic htmlDoc = InternetExplorerActions.WaitForDocument(ptrOwner, 0);
                        // The document's parent window and the pid are handed to SetSite, which
                        // prepares the recorder before the attach step below.
                        object wnd = htmlDoc.parentWindow;
                        recorder.SetSite(wnd, pid);
                        // ie_DocumentComplete is invoked directly with one placeholder object for
                        // both parameters; its body reads neither.
                        object arg = new object();
                        recorder.ie_DocumentComplete(arg, ref arg);
                    }
                }
                finally
                {
                    // Stops the surface's Dispatcher.Run asynchronously, ending its background
                    // thread whether attaching succeeded or threw.
                    connectingSurface.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
                }
            }
        }

        private static void LoadPackage()
        {
            string installPath = null;
            // A 64-bit process on a 64-bit platform reads BinPath from the 32-bit registry view;
            // any other combination uses RegistryConstants.BinPath.
            if (Settings.GetPlatform() == Settings.Platform.X64 && IntPtr.Size == 8)
            {
                UIntPtr key;
                int regOpenCode = Settings.Win32.RegOpenKeyEx(Settings.Win32.HKEYS.HKEY_LOCAL_MACHINE, "SOFTWARE\\Telerik\\TestStudio",
                    0, Settings.Win32.KeySecurityAccessMode.KEY_QUERY_VALUE | Settings.Win32.KeySecurityAccessMode.KEY_WOW64_32KEY, out key);
                if (regOpenCode == 0)
                {
                    // The value is read into a 1024-character buffer and is used only when
                    // RegGetValue returns 0; the key is closed after any successful open.
                    StringBuilder buffer = new StringBuilder(1024);
                    uint bufferSize = (uint)buffer.Capacity;
                    long returnValue = Settings.Win32.RegGetValue(key, null, "BinPath", Settings.Win32.RRF_RT_REG_SZ, UIntPtr.Zero, buffer, ref bufferSize);
                    if (0 == returnValue)
                        installPath = buffer.ToString();

                    Settings.Win32.RegCloseKey(key);
                }
            }
            else
            {
                installPath = RegistryConstants.BinPath;
            }

            // A null or empty install path loads no package and logs nothing.
            if (!string.IsNullOrEmpty(installPath))
            {
                string packagePath = Path.Combine(installPath, "Packages");
                // Try the "Packages" folder
                if (Directory.Exists(packagePath))
                {
                    // Attempt to load the Telerik.TestStudio.Web package
                    try
                    {
                        System.Reflection.Assembly package = System.Reflection.Assembly.LoadFile(Path.Combine(packagePath, "Telerik.TestStudio.Web.dll"));
                        // Picks the first exported type that implements ITestStudioPkg by full
                        // interface name; if there is none, First throws and the catch below
                        // handles it.
                        Type pkgType = package.GetTypes().First(t => t.GetInterface(typeof(ITestStudioPkg).ToString()) != null);
                        s_webPkg = Activator.CreateInstance(pkgType) as ITestStudioPkg;
                    }
                    catch (Exception ex)
                    {
                        // The failure is only traced, so s_webPkg stays null.
                        TraceInfo.Recording.ReportException(ex, "Failed to load WPF Package");
                    }
                }
                else
                {
                    TraceInfo.Recording.WriteLine(string.Format("Unable to locate the Packages directory ({0}). No Packages will be loaded.", packagePath));
                }
            }
        }

        /// <summary>
        /// Set by the constructor for HtmlPopup surfaces or by ie_DocumentComplete when the host
        /// anticipates a close; _ie_OnQuit reads it.
        /// </summary>
        private bool _recordClose = false;
        #endregion
    }
}
