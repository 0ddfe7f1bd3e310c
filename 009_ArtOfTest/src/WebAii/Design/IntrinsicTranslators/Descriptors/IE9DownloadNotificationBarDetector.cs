/*
 * Detects Internet Explorer download prompts shown in the frame notification bar under a parent
 * element, and reports the chosen button and file path through DialogDetected. A structure change
 * on a "Frame Notification Bar" element whose text matches one of three prompt patterns captures
 * the bar, clears the file state and starts a 200 ms timer. While a bar is captured, name, value
 * and structure changes collect the Save As directory and file name and note a security-scan
 * message. A completed-download text yields a Save result, and the timer yields Run or Cancel once
 * the bar has no children left. HandleDialogDetection closes the bar, stops the timer and releases
 * the bar for the next prompt; all callbacks, timer ticks included, run on the dispatcher thread.
 */
using System;
using System.Windows.Automation;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Timers;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Linq;
using System.IO;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    internal class IE9DownloadNotificationBarDetector : IDialogDetector, IDisposable
    {
        #region Fields

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread and, with AutoReset left at its
        /// default, repeats every 200 ms until it is stopped.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer(200);

        private readonly Dispatcher _dispatcher;
        private readonly Regex _downloadCompletedRegex;

        /// <summary>
        /// Set when the bar text exactly equals the security-scan message. It makes the timer
        /// report Run instead of Cancel and is reset with every result.
        /// </summary>
        private bool _scaned;
        /// <summary>
        /// File path for the next Save result, fed by the File name combo box or derived from the
        /// bar text; cleared when a new bar is captured.
        /// </summary>
        private String _fileName;
        /// <summary>
        /// Folder from the Save As address bar, set by either a name change or a structure change;
        /// cleared on capture.
        /// </summary>
        private String _path;

        private AutomationElement _parentElement;
        /// <summary>
        /// Non-null while a prompt is tracked. It gates every handler except the capture branch and
        /// must be set whenever CloseNotificationBar runs.
        /// </summary>
        private AutomationElement _notificationBar;

        #endregion

        #region Ctor

        /// <summary>
        /// The tick handler is attached here, but the timer only starts once a matching bar is
        /// captured.
        /// </summary>
        public IE9DownloadNotificationBarDetector(AutomationElement parentElement, Dispatcher dispatcher)
        {
            _parentElement = parentElement;
            _dispatcher = dispatcher;
            _downloadCompletedRegex = new Regex(IEStrings.DownloadHasCompletedPattern);
            _timer.Elapsed += OnTimerElapsed;
            AttachUIAutomationEvents();
        }

        #endregion

        #region AA events

        private void OnValuePropertyChanged(object sender, AutomationPropertyChangedEventArgs e)
        {
            // Re-posting each callback to the dispatcher keeps the fields single-threaded; the
            // same pattern is used in every handler below.
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new AutomationPropertyChangedEventHandler(OnValuePropertyChanged), sender, e);
                return;
            }

            try
            {
                AutomationElement element = sender as AutomationElement;
                // Events before a bar is captured, and non-string values, are ignored.
                if (sender == null || _notificationBar == null || !(e.NewValue is string))
                {
                    return;
                }

                string value = e.NewValue as string;

                switch (element.Current.Name)
                {
                    case "File name:":
                        // Tracking every value change keeps _fileName equal to the combo box text
                        // as the user edits it.
                        if (element.Current.ControlType == ControlType.ComboBox)
                        {
                            _fileName = value;
                            return;
                        }
                        break;
                    

                    case "Notification bar Text":
                        // The scan message is an exact comparison, while download completion is a
                        // regex match.
                        if (value == IEStrings.RunningSecurityScan)
                            _scaned = true;
                        else if (_downloadCompletedRegex.IsMatch(value))
                        {
                            if (_fileName == null)
                            {
                                // Give back the storage path
                                // "Do you want to open or save Setup(1).exe (77.9 MB) from <site>?"
                                int start = IEStrings.DownloadHasCompletedPattern.IndexOf(".+");
                            
                                // Same slice as in the dialog detector: with ".+" at index 10 of a
                                // 30-character pattern, a 40-character text gives 12 name
                                // characters from index 10.
                                string fileName = value.Substring(start, value.Length - IEStrings.DownloadHasCompletedPattern.Length + 2);
                                string defaultSavingDirectory = IEStrings.GetDefaultDownloadPath();

                                if (fileName != null && defaultSavingDirectory != null)
                                    _fileName = Path.Combine(defaultSavingDirectory, fileName);
                            }

                            // A bare name gets the captured Save As folder prepended; a name that
                            // already has a directory is kept.
                            if (_fileName != null && _path != null && string.IsNullOrEmpty(Path.GetDirectoryName(_fileName)))
                                _fileName = Path.Combine(_path, _fileName);

                            HandleDialogDetection(_fileName, DialogButton.Save);
                        }
                        break;
                    
                }
            }
            catch (ElementNotAvailableException)
            {
                return;
            }
        }

        private void OnNamePropertyChanged(object sender, AutomationPropertyChangedEventArgs e)
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new AutomationPropertyChangedEventHandler(OnNamePropertyChanged), sender, e);
                return;
            }

            try
            {
                AutomationElement element = sender as AutomationElement;
                string value = e.NewValue as string;
                if (sender == null || value == null || _notificationBar == null)
                {
                    return;
                }

                // A toolbar name such as "Address: C:\Temp" yields "C:\Temp"; other name changes
                // are ignored.
                if (element.Current.ControlType == ControlType.ToolBar && value.StartsWith("Address: "))
                {
                    _path = value.Remove(0, "Address: ".Length);
                }
            }
            catch (ElementNotAvailableException)
            {
                return;
            }
        }

        private void OnStructureChanged(object sender, StructureChangedEventArgs e)
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new StructureChangedEventHandler(OnStructureChanged), sender, e);
                return;
            }

            try
            {
                AutomationElement element = sender as AutomationElement;
                if (element == null)
                    return;

                if (_notificationBar == null)
                {
                    // The class name is tested for every structure change type, not only for added
                    // children.
                    if (element.Current.ClassName == "Frame Notification Bar")
                    {
                     
                        AutomationElement notificationElement = element.GetControlChild(ch =>
                            ch.Current.Name == IE9NotificationBar.s_strIE9AutomationControlName_NotificationbarText &&
                            ch.GetSupportedPatterns().Contains(ValuePattern.Pattern));
                        if (notificationElement == null)
                            return;

                        string text = notificationElement.GetCurrentValue();

                        // Only the three download prompt kinds are captured; other bar messages
                        // leave the detector idle.
                        if (!(IE9NotificationBar.s_IE9DownloadOpenOrSavePromptRegex.IsMatch(text) ||
                            IE9NotificationBar.s_IE9DownloadRunOrOpenPromptRegex.IsMatch(text) ||
                            IE9NotificationBar.s_IE9DownloadSavePromptRegex.IsMatch(text)))
                            return;

                        // The bar is captured and the timer started before the file state is
                        // cleared, so name values from a previous prompt cannot reach the new
                        // result.
                        _notificationBar = element;
                        _timer.Start(); // start the timer
                        _fileName = null;
                        _path = null;
                        return;
                    }
                }

                // Same Save As capture as in the dialog detector, but gated on a captured bar
                // instead of a flag.
                if (_notificationBar != null && e.StructureChangeType == StructureChangeType.ChildAdded)
                {
                    // Get save as directory
                    if (element.Current.ControlType == ControlType.Window
                        && element.Current.Name.ToLower() == IEStrings.SaveAs.ToLower())
                    {
                        AutomationElement child = element.GetControlChild(ch => ch.Current.Name.StartsWith("Address"));
                        if (child == null || !child.Current.Name.StartsWith("Address: "))
                            return;

                        _path = child.Current.Name.Remove(0, "Address: ".Length);
                        return;
                    }

                    // Get save as file location
                    if (element.Current.ControlType == ControlType.ComboBox)
                    {
                        if (element.Current.Name == "File name:")
                            _fileName = element.GetCurrentValue();
                    }
                }
            }
            catch (ElementNotAvailableException)
            {
                return;
            }
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_dispatcher.CheckAccess() == false)
            {
                _dispatcher.BeginInvoke(new ElapsedEventHandler(OnTimerElapsed), sender, e);
                return;
            }

            try
            {
                if (_notificationBar == null)
                    return;

                // While the bar still has any control-view child the prompt is considered open, so
                // the tick just waits for the next one.
                if (TreeWalker.ControlViewWalker.GetFirstChild(_notificationBar) != null)
                    return;

                // No file name is known on this path, so the result carries an empty path; Run is
                // chosen only if a security scan was seen.
                DialogButton targetButton = _scaned ? DialogButton.Run : DialogButton.Cancel;
                HandleDialogDetection(string.Empty, targetButton);
            }
            catch (ElementNotAvailableException)
            {
                return;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every caller checks _notificationBar first, because this method dereferences it without
        /// a null test.
        /// </summary>
        private void CloseNotificationBar()
        {
            AutomationElement buttonElement = _notificationBar.GetControlChild(ch =>
                ch.Current.ControlType == ControlType.Button && ch.Current.Name == IEStrings.Close);
            if (buttonElement == null)
                return;

            object pattern;
            if (!buttonElement.TryGetCurrentPattern(InvokePattern.Pattern, out pattern))
                return;

            ((InvokePattern)pattern).Invoke();
        }

        /// <summary>
        /// The bar is closed before _notificationBar is cleared, and the timer is stopped before
        /// handlers run. A tick already queued on the dispatcher then finds no bar and returns
        /// without reporting twice.
        /// </summary>
        private void HandleDialogDetection(string fileName, DialogButton handleButton)
        {
            CloseNotificationBar();

            _scaned = false;
            _notificationBar = null;

            _timer.Stop();

            var handler = DialogDetected;
            if (handler != null)
            {
                var result = new DownloadDialogHandlerDescriptor();
                result.DownloadPath = fileName;
                result.HandleButton = handleButton;

                handler(this, result);
            }
        }

        #endregion

        #region Helpers

        private void AttachUIAutomationEvents()
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new Action(AttachUIAutomationEvents));
                return;
            }

            Automation.AddAutomationPropertyChangedEventHandler(_parentElement, TreeScope.Subtree, new AutomationPropertyChangedEventHandler(OnValuePropertyChanged), ValuePatternIdentifiers.ValueProperty);
            Automation.AddAutomationPropertyChangedEventHandler(_parentElement, TreeScope.Subtree, new AutomationPropertyChangedEventHandler(OnNamePropertyChanged), AutomationElementIdentifiers.NameProperty);
            Automation.AddStructureChangedEventHandler(_parentElement, TreeScope.Subtree, new StructureChangedEventHandler(OnStructureChanged));
        }

        private void DetachUIAutomationEvents()
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new Action(DetachUIAutomationEvents));
                return;
            }

            Automation.RemoveAutomationPropertyChangedEventHandler(_parentElement, new AutomationPropertyChangedEventHandler(OnValuePropertyChanged));
            Automation.RemoveAutomationPropertyChangedEventHandler(_parentElement, new AutomationPropertyChangedEventHandler(OnNamePropertyChanged));
            Automation.RemoveStructureChangedEventHandler(_parentElement, new StructureChangedEventHandler(OnStructureChanged));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stopping and unhooking the timer before detaching prevents new ticks from queuing work
        /// against a detector being torn down.
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
            _timer.Elapsed -= OnTimerElapsed;

            DetachUIAutomationEvents();
        }

        #endregion

        #region IDialogDetector Members

        /// <summary>
        /// Raised on the dispatcher thread, once per detected prompt.
        /// </summary>
        public event DialogDetectedHandler DialogDetected;

        #endregion
    }
}
