/*
 * Attaches a recorder to a WPF window in this process and connects it to a design host over a WCF
 * named pipe. Unmanaged code calls WpfConnectInternal with a colon-separated string. Under a
 * static lock, that call shows a connecting surface, loads the WPF package if it is not yet
 * loaded, and creates and starts a recorder when the window is not already attached. Start fetches
 * the host's serializable types over a preliminary connection, then opens a primary one, binds a
 * recording surface manager (_rsm) to the window and records the window in the static
 * s_attachedHWNDS. The communication layer's WindowDestroyed event undoes that binding. The host
 * then drives the recorder through the IHtmlRecorderHostEventCallbacks members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Extensibility;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ImageCapturing;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Silverlight;
using Telerik.TestingFramework.WpfExtension;
using Telerik.TestingFramework.XamlExtension;
using WinForm = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    class WpfRemoteRecorder : IHtmlRecorderHostEventCallbacks
    {
        #region Fields
        /// <summary>
        /// Handle of the target application window; it keys s_attachedHWNDS (as Int32) and is
        /// compared with the handle in WindowDestroyed.
        /// </summary>
        private IntPtr _hwnd;
        private int _hostId;
        /// <summary>
        /// Replaced for each of the two connections Start opens, and set to null when opening
        /// either connection fails.
        /// </summary>
        private RecorderHostClient _host;
        private System.ServiceModel.NetNamedPipeBinding _binding;
        private UserSettings _userSettings;
        private RecordingSurfaceManagerBase _rsm;
        private TechSpecific _techSpecific;
        /// <summary>
        /// Shared by all recorders; set by LoadPackage and left null if loading fails, in which
        /// case the next connect tries to load it again.
        /// </summary>
        private static ITestStudioPkg s_wpfPkg;
        /// <summary>
        /// Keyed by the window handle converted with ToInt32; an entry means that window already
        /// has a bound recorder.
        /// </summary>
        private static Dictionary<int, WpfRemoteRecorder> s_attachedHWNDS = new Dictionary<int, WpfRemoteRecorder>();
        /// <summary>
        /// Serialises WpfConnectInternal so that the ContainsKey check and the registration in
        /// Start happen as one step for each connect.
        /// </summary>
        private static readonly object s_obj_lock = new object();
        /// <summary>
        /// The host's placeholder elements this recorder is mapping to elements of the application.
        /// </summary>
        private RecorderMapping _mapping = new RecorderMapping();
        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the pipe binding; nothing connects until Start.
        /// </summary>
        internal WpfRemoteRecorder(IntPtr hwnd)
        {
            _hwnd = hwnd;

            // NetNamedPipeSecurityMode.None sets no transport security on the pipe.
            _binding = new System.ServiceModel.NetNamedPipeBinding(
                System.ServiceModel.NetNamedPipeSecurityMode.None);
            
            // Following timeouts are set to these large values to deal with instances where
            // the Host maybe down for a while (sleeping, etc). Practically infinite.
            _binding.ReceiveTimeout = TimeSpan.MaxValue;
            
            // Set the maximum data sent from the host to the proxy to infinite to
            // avoid the "The buffer manager was asked to reserve 65536 bytes, and the reservation request was rejected because the previous reservation count of 0, the new reservation limit of 65536 and the new count of 1 to keep track of buffer reservations indicates a programming error" error in some cases.
            _binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            _binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            _binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            _binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            _binding.ReaderQuotas.MaxDepth = int.MaxValue;

            // Along with the reader quotas above, this raises every size limit to its maximum, so
            // large payloads from the host are not rejected for their size.
            _binding.MaxReceivedMessageSize = int.MaxValue;
            _binding.MaxBufferPoolSize = Int64.MaxValue;
            _binding.SendTimeout = TimeSpan.MaxValue;
        }
        #endregion
        /// <summary>
        /// The order matters: types are loaded, the preliminary connection reads the host's
        /// serializable types, and only then is the primary connection created and the surface
        /// bound. If either connection fails to open, Start returns with nothing registered, so a
        /// later connect can retry.
        /// </summary>
        public void Start(int hostId)
        {
            TraceInfo.Recording.StartFunctionScope();

            TraceInfo.Recording.WriteLine("Loading Translator Groups");
            // Translator groups and custom Silverlight types are loaded before any connection is
            // made.
            Loader.LoadTranslatorGroups(false);

            TraceInfo.Recording.WriteLine("Loading Custom Silverlight Types");
            SilverlightApp.InitializeCustomTypes(Loader.CustomSilverlightTypesProviders);

            _hostId = hostId;

            TraceInfo.Recording.WriteLine(string.Format("HostId: {0}", _hostId));
            TraceInfo.Recording.WriteLine("Getting Host Endpoint Address");
            // The host id is appended as the last path segment; for example, host id 42 gives
            // ".../Recorder/42".
            System.ServiceModel.EndpointAddress addr =
                new System.ServiceModel.EndpointAddress(
                    string.Format("{0}/{1}",
                    "net.pipe://localhost/WebAiiDesignCavnas_11/Recorder",
                    hostId.ToString()));

            TraceInfo.Recording.WriteLine("Creating preliminary connection for type identification");
            _host = new RecorderHostClient(this, _binding, addr);
            
            try
            {
                TraceInfo.Recording.WriteLine("Opening preliminary connection");
                _host.Open();
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex, "Connection Failed");
                _host = null;
                return;
            }
            
            TraceInfo.Recording.WriteLine("Loading serializable types");
            // The type list is handed to Loader before the preliminary client is closed and the
            // primary client is built.
            Loader.ParseHostLoadedTypes(_host.GetSerializableTypes());

            TraceInfo.Recording.WriteLine("Closing preliminary connection");
            _host.Close();
            
            TraceInfo.Recording.WriteLine("Creating primary connection");
            _host = new RecorderHostClient(this, _binding, addr);

            try
            {
                TraceInfo.Recording.WriteLine("Opening primary connection");
                _host.Open();
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex, "Connection Failed");
                _host = null;
                return;
            }

            TraceInfo.Recording.WriteLine("Enabling Host-Side Logging");
            // Per its trace line, this enables host-side logging by handing the primary client to
            // Core.Utils.
            Core.Utils.SetHost(_host);

            // This lookup assumes the communication layer already has an entry for this HWND. If
            // it does not, the lookup throws before any recorder state is registered.
            _techSpecific = WpfCommunicationEntryPoint.Comms.First(c => c.Hwnd == _hwnd).TechSpecific;
            
            // This subscription is how the recorder learns that its window closed; the handler
            // unsubscribes itself.
            _techSpecific.WindowDestroyed += _watcher_WindowDestroyed;

            int hwnd = _hwnd.ToInt32();
            // WpfConnectInternal has already checked this under the same lock; if the handle is
            // present anyway, the user gets an error dialog and nothing is bound.
            if (!s_attachedHWNDS.ContainsKey(hwnd))
            {
                TraceInfo.Recording.WriteLine(string.Format("Adding HWND {0}", hwnd));
                s_attachedHWNDS.Add(hwnd, this);

                TraceInfo.Recording.WriteLine("Creating Embedded Window");
                // A hidden form, titled from the package, is made a child of the target window
                // with SetParent. s_wpfPkg must be loaded by this point, because it is
                // dereferenced here and below.
                WinForm::Form _form = new WinForm::Form()
                {
                    Visible = false,
                    Text = s_wpfPkg.RecorderEmbeddedWindowTitle,
                };
                User32.SetParent(_form.Handle, _hwnd);

                TraceInfo.Recording.WriteLine("Get UserSettings from host");
                _userSettings = _host.GetUserSettings();

                TraceInfo.Recording.WriteLine("Create RSM");
                // The surface manager is created by the package for AutomationHosting, using the
                // primary client and the host's current settings.
                _rsm = (RecordingSurfaceManagerBase)s_wpfPkg.CreateRecordingSurfaceManager(
                    RecordingSurfaceType.AutomationHosting, _host, _userSettings);

                TraceInfo.Recording.WriteLine("Call RSM.Bind");
                _rsm.Bind(_hwnd, null, _hostId);

                TraceInfo.Recording.WriteLine("Call Host.RegisterInstance");
                // The host gets the window handle as the instance id.
                _host.RegisterInstance(hwnd, TestType.Wpf);
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Only one recorder window is supported per-process. No recorder will be attached to new document", System.Windows.Forms.MessageBoxButtons.OK);
            }

            TraceInfo.Recording.EndFunctionScope();
        }

        /// <summary>
        /// Events for other windows are ignored. For this window, the surface is unbound, the
        /// handler unsubscribes, and the handle is removed so that a new connect can attach again.
        /// </summary>
        void _watcher_WindowDestroyed(IntPtr handle)
        {
            if (handle == _hwnd)
            {
                TraceInfo.Recording.StartFunctionScope();

                var hwnd = _hwnd.ToInt32();
                if (s_attachedHWNDS.ContainsKey(hwnd))
                {
                    TraceInfo.Recording.WriteLine("Unbinding RSM");
                    _rsm.UnBind();
                    _rsm = null;

                    _techSpecific.WindowDestroyed -= _watcher_WindowDestroyed; 
                    _techSpecific = null;

                    try
                    {
                        TraceInfo.Recording.WriteLine(string.Format("Removing HWND {0}", hwnd));
                        // An AccessViolationException during removal is swallowed, so cleanup
                        // still ends the trace scope.
                        s_attachedHWNDS.Remove(hwnd);
                    }
                    catch (AccessViolationException)
                    {
                        // swallow the exception 
                    }
                }

                TraceInfo.Recording.EndFunctionScope();
            }
        }
        /// <summary>
        /// A dictionary containig all the instances of WpfRemoteRecorder attached, keyed by the HWND of the top level window attached to the recorder
        /// </summary>
        public static Dictionary<int, WpfRemoteRecorder> AttachedHWNDS
        {
            get { return s_attachedHWNDS; }
        }

        /// <summary>
        /// Entry point for Connect call from unmanaged code
        /// </summary>
        /// <param name="hwndString"></param>
        internal static void WpfConnectInternal(string hwndString)
        {
            lock(s_obj_lock)
            {
                // The string needs at least two colons: the first field is the window handle and
                // everything after the second colon is the host id, so "1234:x:7" gives handle
                // 1234 and host 7. With no colon, Substring(0, -1) throws. With one colon, or
                // extra colons after the second, Int32.Parse fails.
                int sepIndex = hwndString.IndexOf(':');
                int sepIndex2 = hwndString.IndexOf(':', sepIndex + 1);

                IntPtr targetHwnd = new IntPtr(Int32.Parse(hwndString.Substring(0, sepIndex)));
                int remoteHostId = Int32.Parse(hwndString.Substring(sepIndex2 + 1));

                // The connecting surface is created before any loading, and the finally block
                // shuts its dispatcher down whether or not attaching succeeds.
                ConnectingSurface connectingSurface = ConnectingSurface.CreateConnectingSurface(targetHwnd, remoteHostId);

                try
                {
                    if (s_wpfPkg == null)
                    {
                        WpfRemoteRecorder.LoadPackage();
                    }

                    if (!WpfRemoteRecorder.AttachedHWNDS.ContainsKey(targetHwnd.ToInt32()))
                    {
                        new WpfRemoteRecorder(
                            targetHwnd).Start(remoteHostId);
                    }
                }
                finally
                {
                    // BeginInvokeShutdown is asynchronous, so the lock is released without waiting
                    // for the surface to close.
                    connectingSurface.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
                }
            }
        }

        /// <summary>
        /// Finds the product's bin directory and loads the WPF package from its Packages subfolder.
        /// If the path, the folder or the load fails, s_wpfPkg is left unchanged.
        /// </summary>
        private static void LoadPackage()
        {
            string binPath = null;
            // A 64-bit platform running a 64-bit process reads BinPath from the 64-bit registry
            // view (KEY_WOW64_64KEY); any other case uses RegistryConstants.BinPath.
            if(Settings.GetPlatform() == Settings.Platform.X64 && IntPtr.Size == 8)
            {
                UIntPtr subKeyHandle;
                if (Settings.Win32.RegOpenKeyEx(Settings.Win32.HKEYS.HKEY_LOCAL_MACHINE,
                                 @"SOFTWARE\Telerik\TestStudio",
                                 0, 
                                 Settings.Win32.KeySecurityAccessMode.KEY_QUERY_VALUE | Settings.Win32.KeySecurityAccessMode.KEY_WOW64_64KEY, out subKeyHandle) == 0)
                {
                    var bufferSize = 1024;
                    var buffer = new System.Text.StringBuilder(bufferSize);
                    // size is passed by reference; RegGetValue reads it as the buffer size and
                    // returns in it the size of the data.
                    uint size = (uint)buffer.Capacity;
                    if (0 == Settings.Win32.RegGetValue(subKeyHandle, null, "BinPath", 0x00000002, UIntPtr.Zero, buffer, ref size))
                    {
                        binPath = buffer.ToString();
                    }
                    // The key is closed whether or not the value was read.
                    Settings.Win32.RegCloseKey(subKeyHandle);
                }
            }
            else
            {
                binPath = RegistryConstants.BinPath;
            }

            // A null or empty path skips loading without a trace message.
            if (!string.IsNullOrEmpty(binPath))
            {
                var packagesPath = System.IO.Path.Combine(binPath, "Packages");
                if (!System.IO.Directory.Exists(packagesPath))
                {
                    TraceInfo.Recording.WriteLine($"Unable to locate the Packages directory ({packagesPath}). No Packages will be loaded.");
                    return;
                }

                try
                {
                    var containingAssembly = System.Reflection.Assembly.LoadFile(System.IO.Path.Combine(packagesPath, "Telerik.TestStudio.Wpf.dll"));
                    // Picks the first type that implements ITestStudioPkg, matched by its full
                    // interface name; First throws if there is none, and the catch below logs it.
                    var pkgType = containingAssembly.GetTypes().First((t) =>
                                    null != t.GetInterface(typeof(ITestStudioPkg).ToString()));
                    // If the created instance is not an ITestStudioPkg, "as" yields null and
                    // s_wpfPkg stays null.
                    s_wpfPkg = Activator.CreateInstance(pkgType) as ITestStudioPkg;
                }
                catch (Exception except)
                {
                    // The error is logged, not rethrown, so WpfConnectInternal carries on and
                    // Start later needs s_wpfPkg.
                    TraceInfo.Recording.ReportException(except, "Failed to load WPF Package");
                }
            }
        }

        #region IHtmlRecorderHostEventCallbacks

        void IHtmlRecorderHostEventCallbacks.UserSettingsChanged(UserSettings settings)
        {
            _userSettings = settings;
        }

        /// <summary>
        /// The host sends only the group name, so each call flips the group's current state rather
        /// than setting it. Only the first group whose name matches exactly (case-sensitive) is
        /// changed, and an unknown name changes nothing.
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.TranslatorGroupEnabledChanged(string groupName)
        {
            TraceInfo.Recording.WriteLine("RemoteRecorder.TranslatorGroupEnabledChanged called for " + groupName);
            foreach (TranslatorGroup g in _rsm.TranslationManager.TranslatorGroups)
            {
                if (g.Name.Equals(groupName))
                {
                    g.Enabled = !g.Enabled;
                    TraceInfo.Recording.WriteLine("RemoteRecorder.TranslatorGroupEnabledChanged for '" + groupName + "' to '" + (g.Enabled ? "Enabled" : "Disabled") + "'!");

                    break;
                }
            }
        }

        void IHtmlRecorderHostEventCallbacks.LocateInDom(ElementDescriptor element, bool forceDomVisible)
        {
            try
            {
                // The descriptor is resolved on the calling thread; only LocateInDOM is run on the
                // surface's UI thread, and Invoke waits for it to finish. Errors from either step
                // become an error dialog instead of going back to the host.
                var target = ExecutionUtils.GetITargetElementFromDescriptor(_rsm.RecordingSurface.RecordingTarget,
                    element, out string _);
                if(null!= target)
                {
                    _rsm.UIThread.Invoke(new Action(() =>
                        {
                            _rsm.LocateInDOM(target);
                        }));
                }
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(
                    "Unable to locate element in the DOM. Error: " + ex.Message);
            }
        }

        void IHtmlRecorderHostEventCallbacks.HighlightOnSurface(ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor element)
        {
            // The target's state is refreshed before resolving the descriptor. Unlike LocateInDom
            // there is no catch, so failures go back to the caller.
            _rsm.RecordingSurface.RecordingTarget.EnsureStateIsCurrent();
            
            var target = ExecutionUtils.GetITargetElementFromDescriptor(_rsm.RecordingSurface.RecordingTarget,
                        element, out string _);

            if (null != target)
            {
                _rsm.UIThread.Invoke(new Action(() =>
                {
                    // Highlighting is switched on before the element is highlighted, so the
                    // highlight shows even if the user had turned highlighting off.
                    _rsm.DoToggleHighlighting(true);
                    _rsm.HighlightElement(new List<ITargetElement>() { target as ITargetElement }, false);
                }));
            }
        }

        void IHtmlRecorderHostEventCallbacks.ToggleRecording(bool enable)
        {
        }

        void IHtmlRecorderHostEventCallbacks.EnableHighlighting(bool enable)
        {
            // Invoke runs the toggle on the surface's UI thread and blocks until it has finished.
            _rsm.UIThread.Invoke(new Action(() => _rsm.DoToggleHighlighting(enable)));
        }

        bool IHtmlRecorderHostEventCallbacks.IsRecording()
        {
            // Read directly from _rsm on the calling thread, without going through UIThread.
            return _rsm.IsRecording;
        }

        /// <summary>
        /// The WPF recorder records the application's WPF elements.
        /// </summary>
        TechnologyType IHtmlRecorderHostEventCallbacks.TechType()
        {
            return TechnologyType.Wpf;
        }

        /// <summary>
        /// As HighlightOnSurface, for the element the find clauses name in the application.
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.HighlightElementOnSurface(string[] findClauses, TechnologyType elementTechType)
        {
            _rsm.RecordingSurface.RecordingTarget.EnsureStateIsCurrent();

            // The element is found from the find clauses in the host rather than from a
            // descriptor; a null result means nothing is highlighted.
            var target = _rsm.RecordingSurface.RecordingTarget.LocateInHost(findClauses);

            if (null != target)
            {
                _rsm.UIThread.Invoke(new Action(() =>
                {
                    _rsm.DoToggleHighlighting(true);
                    _rsm.HighlightElement(new List<ITargetElement>() { target }, false);
                }));
            }
        }

        /// <summary>
        /// Starts mapping the host's placeholder elements to elements of the application: the recorder holds them and
        /// turns highlighting on, so the user picks the application's element for each.
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.StartMapping(List<INodeData> dummyElements)
        {
            // The placeholders are stored in _mapping before highlighting is turned on, so mapping
            // state is in place once the user can pick elements.
            _mapping.Start(dummyElements);
            _rsm.UIThread.Invoke(new Action(() => _rsm.DoToggleHighlighting(true)));
        }

        void IHtmlRecorderHostEventCallbacks.AddElementsForMapping(List<INodeData> dummyElements)
        {
            // AddElementsForMapping and RemoveMappedElement only update _mapping and do not change
            // highlighting.
            _mapping.Add(dummyElements);
        }

        void IHtmlRecorderHostEventCallbacks.RemoveMappedElement(INodeData dummyElement)
        {
            _mapping.Remove(dummyElement);
        }

        bool IHtmlRecorderHostEventCallbacks.IsMapping()
        {
            return _mapping.IsMapping;
        }

        /// <summary>
        /// Brings the application to the front, where the user records the element the host's image shows (this recorder records whenever it is attached; see ToggleRecording).
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.StartImageRecording(ElementImageData data)
        {
            User32.SetForegroundWindow(_hwnd);
        }

        /// <summary>
        /// Looks for the element's image in the application's window as it is now and tells the user whether it is
        /// there.
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.LocateElementByImage(ElementImageData data)
        {
            // The check runs against the recording target on the calling thread, and the result
            // goes only to the user, shown in a dialog.
            bool found = RecorderImages.IsImageOnHost(_rsm.RecordingSurface.RecordingTarget, data);
            MessageBoxes.ShowDialog(found ? "Element image found in the application" : "Can't find Element image in the application",
                WinForm::MessageBoxButtons.OK, found ? WinForm::MessageBoxIcon.Information : WinForm::MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Brings the application window the recorder is attached to to the front.
        /// </summary>
        void IHtmlRecorderHostEventCallbacks.ShowRecorderWindow(RecorderMode mode)
        {
            User32.SetForegroundWindow(_hwnd);
        }

        #endregion IHtmlRecorderHostEventCallbacks
    }


}
