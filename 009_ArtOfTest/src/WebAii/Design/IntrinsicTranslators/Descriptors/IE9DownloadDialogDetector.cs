/*
 * Watches the UI Automation subtree under a parent element for an Internet Explorer download
 * prompt, and reports through DialogDetected which button to press and where the file ends up. A
 * structure change that adds a window holding Open, Save, Save As and Cancel buttons arms the
 * detector. While it is armed, later structure changes capture the Save As directory and file
 * name. A value change on the notification bar text that matches the download-completed pattern
 * then raises a Save result, and a name change starting with the downloading-from-site text raises
 * a Run result. Each result closes the bar and disarms the detector, and every automation callback
 * is re-posted to the dispatcher thread, so the shared fields are only touched there.
 */
using System.Linq;
using System;
using System.Windows.Automation;
using System.Windows.Threading;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Text.RegularExpressions;
using System.IO;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    internal class IE9DownloadDialogDetector : IDialogDetector, IDisposable
    {
        #region Fields

        /// <summary>
        /// Root of the subscribed subtree; detaching must use this same element or the handlers
        /// stay attached.
        /// </summary>
        private AutomationElement _parentElement;
        /// <summary>
        /// Parent of the matched notification bar text element, set just before a Save result so
        /// CloseNotificationBar can find its Close button; cleared after every result.
        /// </summary>
        private AutomationElement _notificationBar;
        private Dispatcher _dispatcher;
        /// <summary>
        /// True from the moment the prompt window appears until the next result; it gates every
        /// handler branch except the one that arms the detector.
        /// </summary>
        private bool _handleOtherDialogs;
        private Regex _ie9DownloadRegex;
        /// <summary>
        /// Full path or bare name for the next Save result; null means the notification text must
        /// supply it. Reset whenever the detector is armed.
        /// </summary>
        private String _fileName;
        /// <summary>
        /// Directory read from the Save As window's address bar; it is prefixed only when _fileName
        /// has no directory part of its own.
        /// </summary>
        private String _path;

        #endregion

        #region Events

        public event DialogDetectedHandler DialogDetected;

        #endregion

        #region Ctor

        /// <summary>
        /// Subscribing starts inside the constructor, so events can arrive before the caller
        /// attaches to DialogDetected; a result raised then still resets the state, but no
        /// descriptor is delivered.
        /// </summary>
        public IE9DownloadDialogDetector(AutomationElement parentElement, Dispatcher dispatcher)
        {
            _parentElement = parentElement;
            _dispatcher = dispatcher;
            _ie9DownloadRegex = new Regex(IEStrings.DownloadHasCompletedPattern);
            AttachUIAutomationEvents();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Presses the bar's Close button through its InvokePattern. It returns quietly when there
        /// is no bar, no button with that name, or no such pattern, so the result is still raised.
        /// </summary>
        private void CloseNotificationBar()
        {
            if (_notificationBar == null)
                return;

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
        /// The bar is closed while _notificationBar still points at it, then cleared and disarmed
        /// before the handler runs, so events the handler triggers are queued and later see a
        /// disarmed detector. _fileName and _path are left as they are until the next arming.
        /// </summary>
        private void HandleDialogDetection(string fileName, DialogButton handleButton)
        {
            CloseNotificationBar();

            _handleOtherDialogs = false;
            _notificationBar = null;

            // Copying the event to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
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

        #region AA events

        private void OnValuePropertyChanged(object sender, AutomationPropertyChangedEventArgs e)
        {
            // UI Automation raises events on its own threads; re-posting the call with the same
            // arguments keeps all field access on the dispatcher thread without locks.
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new AutomationPropertyChangedEventHandler(OnValuePropertyChanged), sender, e);
                return;
            }

            try
            {
                AutomationElement element = sender as AutomationElement;
                if (element == null)
                    return;

                if (!_handleOtherDialogs)
                    return;

                string pressedNotificationBarText = e.NewValue as string;
                // Only the notification bar text element matters; every other value change in the
                // subtree is ignored.
                if (element.Current.Name != "Notification bar Text"
                    || String.IsNullOrEmpty(pressedNotificationBarText))
                    return;

                if (_ie9DownloadRegex.IsMatch(pressedNotificationBarText))
                {
                    // the notification bar detected

                    _notificationBar = element.GetControlParent();
                    // No file name came from a Save As dialog, so the name is cut out of the bar
                    // text and placed in the default download directory.
                    if (_fileName == null)
                    {
                        // Give back the storage path
                        // "Do you want to open or save Setup(1).exe (77.9 MB) from <site>?"
                        int start = IEStrings.DownloadHasCompletedPattern.IndexOf(".+");

                        // Worked example: if ".+" starts at index 10 of a 30-character pattern, a
                        // 40-character text gives start 10 and length 40 - 30 + 2 = 12, the
                        // characters that ".+" stood for. This holds only when every other pattern
                        // character matches exactly one text character.
                        string fileNameFromNotificationBar = pressedNotificationBarText.Substring(start, pressedNotificationBarText.Length - IEStrings.DownloadHasCompletedPattern.Length + 2);
                        string defaultSavingDirectory = IEStrings.GetDefaultDownloadPath();

                        if (fileNameFromNotificationBar != null && defaultSavingDirectory != null)
                            _fileName = Path.Combine(defaultSavingDirectory, fileNameFromNotificationBar);
                    }

                    // A bare name typed in Save As is joined to the captured directory; for
                    // example, "a.txt" with _path "C:\Temp" becomes "C:\Temp\a.txt".
                    if (_fileName != null && _path != null && string.IsNullOrEmpty(Path.GetDirectoryName(_fileName)))
                        _fileName = Path.Combine(_path, _fileName);

                    HandleDialogDetection(_fileName, DialogButton.Save);
                }
            }
            catch (ElementNotAvailableException)
            {
                // The prompt or bar can close while its elements are being read; such events are dropped.
                return;
            }
        }

        /// <summary>
        /// A name beginning with the downloading-from-site text is reported as Run with an empty
        /// path; the element's type is not checked.
        /// </summary>
        private void OnNamePropertyChanged(object sender, AutomationPropertyChangedEventArgs e)
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new AutomationPropertyChangedEventHandler(OnNamePropertyChanged), sender, e);
                return;
            }

            string pressedNotificationBarText = e.NewValue as string;
            if (!_handleOtherDialogs || String.IsNullOrEmpty(pressedNotificationBarText))
                return;

            if (pressedNotificationBarText.StartsWith(IEStrings.DownloadingFromSiteStripped))
                HandleDialogDetection(String.Empty, DialogButton.Run);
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

                AutomationElement saveButton;
                AutomationElement saveAsButton;
                AutomationElement openButton;
                AutomationElement cancelButton;
                AutomationElement child;


                // All four buttons must be present, and any missing one returns without arming.
                // Arming clears _path and _fileName, so values left over from an earlier prompt
                // are discarded.
                if (e.StructureChangeType == StructureChangeType.ChildAdded)
                {
                    // handling download completed
                    if (element.Current.ControlType == ControlType.Window
                        && element.Current.Name == IEStrings.WindowsInternetExplorer)
                    {
                        openButton = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Button
                            && ch.Current.Name == IEStrings.Open);
                        if (openButton == null)
                            return;                        

                        saveButton = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Button
                            && ch.Current.Name == IEStrings.Save);
                        if (saveButton == null)
                            return;

                        saveAsButton = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Button
                            && ch.Current.Name == IEStrings.SaveAs);
                        if (saveAsButton == null)
                            return;

                        cancelButton = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Button
                            && ch.Current.Name == IEStrings.Cancel);
                        if (cancelButton == null)
                            return;

                        _path = null;
                        _fileName = null;
                        _handleOtherDialogs = true;
                        return;
                    }
                }

                // Reached only for ChildAdded events on elements other than the prompt window, and
                // only while armed.
                if (_handleOtherDialogs && e.StructureChangeType == StructureChangeType.ChildAdded)
                {
                    //Get save as directory
                    if (element.Current.ControlType == ControlType.Window
                        && element.Current.Name.ToLower() == IEStrings.SaveAs.ToLower())
                    {
                        // The address child's name carries the folder after a "Address: " prefix;
                        // for example, "Address: C:\Temp" yields "C:\Temp".
                        child = element.GetControlChild(ch => ch.Current.Name.StartsWith("Address"));
                        if (child == null || !child.Current.Name.StartsWith("Address: "))
                            return;

                        _path = child.Current.Name.Remove(0, "Address: ".Length);
                        return;
                    }

                    // Get save as file location
                    if (element.Current.ControlType == ControlType.ComboBox)
                    {
                        // The combo box value is read once, when it is added; later edits are not
                        // re-read by this file's handlers.
                        if (element.Current.Name == "File name:")
                            _fileName = element.GetCurrentValue();
                    }
                }
            }
            catch (ElementNotAvailableException)
            {
                // The element vanished while it was being read, so this event is dropped.
                return;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// All three subscriptions cover the whole subtree, so dialogs and bars anywhere below the
        /// parent element are seen.
        /// </summary>
        private void AttachUIAutomationEvents()
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new Action(AttachUIAutomationEvents));
                return;
            }

            Automation.AddStructureChangedEventHandler(_parentElement, TreeScope.Subtree, new StructureChangedEventHandler(OnStructureChanged));
            Automation.AddAutomationPropertyChangedEventHandler(_parentElement, TreeScope.Subtree, new AutomationPropertyChangedEventHandler(OnValuePropertyChanged), ValuePatternIdentifiers.ValueProperty);
            Automation.AddAutomationPropertyChangedEventHandler(_parentElement, TreeScope.Subtree, new AutomationPropertyChangedEventHandler(OnNamePropertyChanged), AutomationElementIdentifiers.NameProperty);
        }

        /// <summary>
        /// Removal matches delegates by target and method, so the new delegate instances still
        /// remove the ones added. When called off the dispatcher thread, removal is queued and runs
        /// after the caller returns.
        /// </summary>
        private void DetachUIAutomationEvents()
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new Action(DetachUIAutomationEvents));
                return;
            }

            Automation.RemoveStructureChangedEventHandler(_parentElement, new StructureChangedEventHandler(OnStructureChanged));
            Automation.RemoveAutomationPropertyChangedEventHandler(_parentElement, new AutomationPropertyChangedEventHandler(OnValuePropertyChanged));
            Automation.RemoveAutomationPropertyChangedEventHandler(_parentElement, new AutomationPropertyChangedEventHandler(OnNamePropertyChanged));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only unsubscribes; no result is raised and the fields are left unchanged.
        /// </summary>
        public void Dispose()
        {
            DetachUIAutomationEvents();
        }

        #endregion
    }
}
