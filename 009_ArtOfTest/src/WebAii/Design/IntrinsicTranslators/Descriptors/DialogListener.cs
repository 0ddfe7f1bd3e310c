using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Watches for dialogs while the recorder records (declared nowhere in the first commit; written from the
    /// recording surfaces' managers and the WPF surface). Start/Stop follow the recording state; windows the
    /// surface sees are handed over through AddWindowExternally, and a browser window's UI-automation tree is
    /// watched for the download dialog and notification bar. Each dialog found is handed to AddDialogDelegate.
    /// </summary>
    internal static class DialogListener
    {
        // The class of the standard Win32 dialog box.
        private const string DialogClassName = "#32770";

        private static readonly object _sync = new object();
        private static readonly Dictionary<IntPtr, List<IDialogDetector>> _uiaDetectors = new Dictionary<IntPtr, List<IDialogDetector>>();
        private static bool _listening;
        private static TechnologyType _technology;

        /// <summary>
        /// Receives the descriptor of each dialog detected while listening.
        /// </summary>
        public static Action<DialogHandlerDescriptor> AddDialogDelegate { get; set; }

        public static void Start(TechnologyType technology)
        {
            lock (_sync)
            {
                _technology = technology;
                _listening = true;
            }
        }

        public static void Stop()
        {
            lock (_sync)
            {
                _listening = false;
            }
        }

        /// <summary>
        /// A window the surface saw open: a dialog box becomes a generic dialog handler with its caption.
        /// </summary>
        public static void AddWindowExternally(Window window)
        {
            if (window == null || !_listening || window.ClassName != DialogClassName)
            {
                return;
            }

            GenericDialogHandlerDescriptor descriptor = new GenericDialogHandlerDescriptor();
            descriptor.DialogTitle = window.Caption;
            OnDialogDetected(null, descriptor);
        }

        public static void StartListeningUIAElements(IntPtr handle)
        {
            lock (_sync)
            {
                if (handle == IntPtr.Zero || _uiaDetectors.ContainsKey(handle))
                {
                    return;
                }

                AutomationElement parent = AutomationElement.FromHandle(handle);
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                List<IDialogDetector> detectors = new List<IDialogDetector>
                {
                    new IE9DownloadDialogDetector(parent, dispatcher),
                    new IE9DownloadNotificationBarDetector(parent, dispatcher)
                };
                foreach (IDialogDetector detector in detectors)
                {
                    detector.DialogDetected += OnDialogDetected;
                }
                _uiaDetectors[handle] = detectors;
            }
        }

        public static void StopListeningUIAElements(IntPtr handle)
        {
            List<IDialogDetector> detectors;
            lock (_sync)
            {
                if (!_uiaDetectors.TryGetValue(handle, out detectors))
                {
                    return;
                }
                _uiaDetectors.Remove(handle);
            }

            foreach (IDialogDetector detector in detectors)
            {
                detector.DialogDetected -= OnDialogDetected;
                detector.Dispose();
            }
        }

        private static void OnDialogDetected(IDialogDetector sender, DialogHandlerDescriptor dialogDescriptor)
        {
            Action<DialogHandlerDescriptor> add = AddDialogDelegate;
            if (!_listening || dialogDescriptor == null)
            {
                return;
            }

            TraceInfo.Recording.WriteLine(string.Format("DialogListener ({0}): dialog detected, {1}", _technology, dialogDescriptor.GetType().Name));
            if (add != null)
            {
                add(dialogDescriptor);
            }
        }
    }
}
