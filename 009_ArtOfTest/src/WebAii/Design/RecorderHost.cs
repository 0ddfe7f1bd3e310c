// RecorderHost is declared in no file of the first commit (011's ProxyRecordingHost, a debug dummy, names it as the host
// to be used): written from its callers, the remote recorders that the recorder windows inject into a browser or load
// into a WPF application. They open 011's RecorderHostClient on UI.RecordingSurface.Constants.RecorderPipeAddress, "/"
// and the IDE's process id, and call the host through IHtmlRecorderHost with themselves as the callbacks; the host
// passes each call on to the orchestrator.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The IDE's recorder host: the one service (per host) that the connected recorders call. Their recorded steps go to
    /// the active test, their callbacks to Orchestrator.RecorderCallers, through which they hear of changes to the open
    /// project's settings. Calls come in on the thread that opened the service (the IDE's UI thread), one at a time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class RecorderHost : IHtmlRecorderHost
    {
        private readonly IUIProject _hostWindow;

        /// <summary>
        /// The descriptors recorded last with requiresConfirmation, until ConfirmPendingRecord or AbortPendingRecord.
        /// </summary>
        private AutomationDescriptor[] _pendingDescriptors;

        /// <summary>
        /// The orchestrator current when the host was made, and the settings of its open project that the host follows
        /// (null with none open).
        /// </summary>
        private readonly Orchestrator _orchestrator;
        private UserSettings _settings;

        internal RecorderHost(IUIProject hostWindow)
        {
            _hostWindow = hostWindow;
            _orchestrator = Orchestrator.Current;
            _orchestrator.ActiveProjectChanged += OnActiveProjectChanged;
            OnActiveProjectChanged(_orchestrator, null);
        }

        /// <summary>
        /// Stops following the orchestrator and its project's settings (the host closes; 012 starts another host on the
        /// same orchestrator for each project it opens).
        /// </summary>
        internal void Close()
        {
            _orchestrator.ActiveProjectChanged -= OnActiveProjectChanged;
            if (_settings != null)
            {
                _settings.SettingsChanged -= OnSettingsChanged;
                _settings.TranslatorGroupEnabledChanged -= OnTranslatorGroupEnabledChanged;
            }
            _settings = null;
        }

        /// <summary>
        /// Follows the settings of the project the host opens, so that the connected recorders hear of their changes.
        /// </summary>
        private void OnActiveProjectChanged(object sender, ArtOfTest.Common.GenericEventArgs<string> e)
        {
            if (_settings != null)
            {
                _settings.SettingsChanged -= OnSettingsChanged;
                _settings.TranslatorGroupEnabledChanged -= OnTranslatorGroupEnabledChanged;
            }
            _settings = _orchestrator.ActiveSettings;
            if (_settings != null)
            {
                _settings.SettingsChanged += OnSettingsChanged;
                _settings.TranslatorGroupEnabledChanged += OnTranslatorGroupEnabledChanged;
            }
        }

        /// <summary>
        /// A setting changed (the settings window's OK copies its pages into the project's settings): each connected
        /// recorder gets the settings.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            foreach (IHtmlRecorderHostEventCallbacks caller in ConnectedCallers())
                caller.UserSettingsChanged(_settings);
        }

        /// <summary>
        /// The translator settings turned a group on or off: each connected recorder switches its own group of that name.
        /// </summary>
        private void OnTranslatorGroupEnabledChanged(object sender, TranslatorGroupEnabledChangedEventArgs e)
        {
            foreach (IHtmlRecorderHostEventCallbacks caller in ConnectedCallers())
                caller.TranslatorGroupEnabledChanged(e.GroupName);
        }

        /// <summary>
        /// The callbacks of the recorders connected now: those registered for the host each recorder window is on.
        /// </summary>
        private IEnumerable<IHtmlRecorderHostEventCallbacks> ConnectedCallers()
        {
            return _orchestrator.Recorders.Values.Select(_orchestrator.GetConnectedCaller).Where(caller => caller != null).ToList();
        }

        /// <summary>
        /// Opens the host of the IDE's window on the recorders' pipe address with this process's id, over the binding the
        /// recorders connect with. The translator groups are loaded first, as the recorders load theirs: the contract's
        /// known types come from them. A host that fails to open is traced: null.
        /// </summary>
        internal static ServiceHost Open(IUIProject hostWindow)
        {
            NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
            binding.ReceiveTimeout = TimeSpan.MaxValue;
            binding.SendTimeout = TimeSpan.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferPoolSize = Int64.MaxValue;

            try
            {
                Loader.LoadTranslatorGroups();
                ServiceHost serviceHost = new ServiceHost(new RecorderHost(hostWindow));
                serviceHost.AddServiceEndpoint(typeof(IHtmlRecorderHost), binding,
                    string.Format("{0}/{1}", Constants.RecorderPipeAddress, Process.GetCurrentProcess().Id));
                serviceHost.Open();
                return serviceHost;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "Opening the recorder host");
                return null;
            }
        }

        public UserSettings GetUserSettings()
        {
            return Orchestrator.Current.ActiveSettings;
        }

        public HostType GetHostType()
        {
            return HostType.DesignCanvas;
        }

        /// <summary>
        /// The assembly-qualified names of the serializable types loaded here (none before the translators are loaded).
        /// </summary>
        public List<string> GetSerializableTypes()
        {
            if (Loader.LoadedTypes == null)
                return new List<string>();
            return Loader.LoadedTypes.Select(t => t.AssemblyQualifiedName).ToList();
        }

        /// <summary>
        /// Nothing in the host anticipates popups.
        /// </summary>
        public HostPopupAnticipateState GetAnticipateState()
        {
            return HostPopupAnticipateState.Idle;
        }

        /// <summary>
        /// Adds the descriptors to the active test, or keeps them until the recorder confirms or aborts them.
        /// </summary>
        public void RecordDescriptorsInProject(AutomationDescriptor[] descriptors, bool requiresConfirmation, Rectangle[] elementLocations)
        {
            if (requiresConfirmation)
                _pendingDescriptors = descriptors;
            else
                Orchestrator.Current.RecordDescriptorsInProject(descriptors);
        }

        public void ConfirmPendingRecord()
        {
            AutomationDescriptor[] descriptors = _pendingDescriptors;
            _pendingDescriptors = null;
            if (descriptors != null)
                Orchestrator.Current.RecordDescriptorsInProject(descriptors);
        }

        public void AbortPendingRecord()
        {
            _pendingDescriptors = null;
        }

        public void AddIndependentElement(ElementDescriptor element)
        {
            Orchestrator.Current.AddIndependentElement(element, Rectangle.Empty);
        }

        public void DebugPrint(string message)
        {
            TraceInfo.Recording.WriteLine(message);
        }

        public void Log(LogEntry entry)
        {
            TraceInfo.Recording.WriteLine(string.Format("{0} {1}: {2}", entry.EntryType, entry.Component, entry.Message));
        }

        /// <summary>
        /// Keeps the calling recorder's callbacks (the WCF callback channel) under its recorder window's active host.
        /// </summary>
        public void RegisterInstance(int instanceId, TestType type)
        {
            RegisterInstance(type, OperationContext.Current.GetCallbackChannel<IHtmlRecorderHostEventCallbacks>());
        }

        /// <summary>
        /// Keeps the callbacks in Orchestrator.RecorderCallers under the unique id of the host that the type's recorder
        /// window is connected to, and tells the web recorder window, which waits for it, that its browser is ready. The
        /// web recorder window takes a registration only while it launches or attaches a browser (DoRegisterCallback).
        /// </summary>
        internal void RegisterInstance(TestType type, IHtmlRecorderHostEventCallbacks callbacks)
        {
            IRecorderWindowManager recorder;
            if (!Orchestrator.Current.Recorders.TryGetValue(type, out recorder))
                return;
            RecorderWindowManager webRecorder = recorder as RecorderWindowManager;
            if (webRecorder != null && !webRecorder.DoRegisterCallback)
                return;
            IAutomationHost host = recorder.GetActiveRecorderOrNull();
            if (host != null)
                Orchestrator.Current.RecorderCallers[host.UniqueId] = callbacks;
            if (webRecorder != null)
                webRecorder.SetBrowserReadyStatus(true);
        }

        /// <summary>
        /// Brings the IDE's main window to the front; without a window nothing happens.
        /// </summary>
        public void BringHostToFront()
        {
            if (_hostWindow.UIInteraction == null || _hostWindow.UIInteraction.MainWindowHandle == IntPtr.Zero)
                return;
            Window window = new Window(_hostWindow.UIInteraction.MainWindowHandle);
            window.SetActive();
            window.SetFocus();
        }

        /// <summary>
        /// Names of the translator groups the open project's settings turn off (a copy: the recorders' surface managers
        /// remove names from the list they get); none with no project open.
        /// </summary>
        public List<string> GetDisabledTranslatorGroupNames()
        {
            UserSettings settings = Orchestrator.Current.ActiveSettings;
            return settings == null ? new List<string>() : new List<string>(settings.DisabledTranslators);
        }
    }
}
