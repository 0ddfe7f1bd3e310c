using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Extensions;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using System.IO;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Windows 7 and later version of the download notification bar
    /// </summary>
    public abstract class DownloadNotificationBar : BaseDialog, IDialog
    {
        internal static readonly string IE_RESOURCE_MODULE_PATH = System.IO.Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui");
        /// <summary>
        /// The localized prompt is turned into a pattern by replacing each %n placeholder with
        /// ".+", so "Do you want to save %1 from %2?" matches any file and site name. Other regex
        /// metacharacters in the loaded text, such as "?", are left unescaped.
        /// </summary>
        internal static readonly Regex IE9DOWNLOAD_SAVE_PROMPT_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53762, "Do you want to save %1 from %2?", s => s.Replace("%1", ".+").Replace("%2", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_OPEN_OR_SAVE_PROMPT_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53800, "Do you want to open or save %1 from %2?", s => s.Replace("%1", ".+").Replace("%2", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_RUN_OR_OPEN_PROMPT_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53768, "Do you want to run or save %1 from %2?", s => s.Replace("%1", ".+").Replace("%2", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_MOVED_OR_DELETED_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53774, "%1 might have been moved or deleted.", s => s.Replace("%1", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_COULDNT_BE_DOWNLOADED_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53763, "%1 couldn’t be downloaded.", s => s.Replace("%1", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_COMPLETE_PROMPT_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53764, "The %1 download has completed.", s => s.Replace("%1", ".+")), RegexOptions.Compiled);
        internal static readonly Regex IE9DOWNLOAD_COMPLETE_SECURE_PROMPT_REGEX = new Regex(MUI.GetString(IE_RESOURCE_MODULE_PATH, 53790, "%1 is not commonly downloaded and could harm your computer.", s => s.Replace("%1", ".+")), RegexOptions.Compiled);

        /// <summary>
        /// Control names are loaded from the installed language resources, so lookups match the
        /// localized UI text rather than the English fallback.
        /// </summary>
        internal static readonly string AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR = MUI.GetString(IE_RESOURCE_MODULE_PATH, 41152, "Notification");
        internal static readonly string AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR_TEXT = MUI.GetString(IE_RESOURCE_MODULE_PATH, 41154, "Notification bar Text");
        internal static readonly string AUTOMATION_CONTROL_NAME_SAVE_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 20070, "Save");
        /// <summary>
        /// Access-key ampersands are stripped because the automation Name of a button shows "Run",
        /// not "&amp;Run".
        /// </summary>
        internal static readonly string AUTOMATION_CONTROL_NAME_RUN_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 34053, "&Run").Replace("&", string.Empty);
        internal static readonly string AUTOMATION_CONTROL_NAME_OPEN_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 12850, "Open");
        internal static readonly string AUTOMATION_CONTROL_NAME_CLOSE_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 12719, "Close");
        internal static readonly string AUTOMATION_CONTROL_NAME_CANCEL_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 41609, "Cancel");
        internal static readonly string AUTOMATION_CONTROL_NAME_VIEW_DOWNLOADS_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 53765, "&View downloads").Replace("&", string.Empty);
        internal static readonly string AUTOMATION_CONTROL_NAME_OPEN_FOLDER_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 53775, "O&pen folder").Replace("&", string.Empty);
        internal static readonly string AUTOMATION_CONTROL_NAME_SAVE_AS_BUTTON = MUI.GetString(IE_RESOURCE_MODULE_PATH, 53423, "Save &as").Replace("&", string.Empty);

        /// <summary>
        /// Unlike the other names, this one is not loaded from resources and only matches the
        /// English text.
        /// </summary>
        internal static readonly string NAME_DISMISS_BUTTON = "Dismiss";

        /// <summary>
        /// IE9 notification bar element
        /// </summary>
        protected AutomationElement NotificationBar;


        /// <summary>
        /// Create an instance of the DnB.
        /// </summary>
        /// <param name="parentBrowser"></param>
        /// <param name="dismissButton"></param>
        public DownloadNotificationBar(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton) { }


        #region Model

        /// <summary>
        /// Returns the "Cancel" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetCancelButton(AutomationElement anyParentElement)
        {
            // Cancel must also be enabled and invokable, so a disabled Cancel yields null and
            // callers can fall back to Close.
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_CANCEL_BUTTON &&
                                                    AutomationElement.IsEnabledProperty.AsOperand() &&
                                                    AutomationElement.IsInvokePatternAvailableProperty.AsOperand()));
        }

        /// <summary>
        /// Returns the "Close" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetCloseButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_CLOSE_BUTTON));
        }

        /// <summary>
        /// Returns the "Dismiss" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetDismissButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == NAME_DISMISS_BUTTON));
        }

        /// <summary>
        /// Returns the UIAutomationElement for the IE downloader notification bar given the native window handle for IE.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static AutomationElement GetNotificationBar(AutomationElement element)
        {
            // Only direct children are searched at each of the two levels, not the whole subtree.
            element = element.GetControlChild(e => e.Current.ClassName == "Frame Notification Bar");

            // A child with the right class name but a different control type is treated as no
            // notification bar.
            if (element == null || element.Current.ControlType != ControlType.Pane)
            {
                return null;
            }

            // Both the localized name and the DirectUIHWND class must match; either alone returns
            // null.
            return element.GetControlChild(e => e.Current.Name == AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR && e.Current.ClassName == "DirectUIHWND");
        }

        /// <summary>
        /// Returns the text of an IE downloader notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetNotificationBarText(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR_TEXT));
        }

        /// <summary>
        /// Returns the "Open" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetOpenButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants, (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_OPEN_BUTTON));
        }

        /// <summary>
        /// Returns the "Run" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetRunButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants, (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_RUN_BUTTON));
        }

        /// <summary>
        /// Returns the "Save" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetSaveButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants, (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_SAVE_BUTTON));
        }

        /// <summary>
        /// Returns the "Open folder" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetOpenFolderButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_OPEN_FOLDER_BUTTON));
        }

        /// <summary>
        /// Returns the "View downloads" button on a downloader's notification bar.
        /// </summary>
        /// <param name="anyParentElement">Any element taken from IE's downloader notification bar.</param>
        public static AutomationElement GetViewDownloadsButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_VIEW_DOWNLOADS_BUTTON));
        }

        /// <summary>
        /// Returns the "Save as" button on a completed download notification bar.
        /// </summary>
        /// <param name="anyParentElement"></param>
        /// <returns></returns>
        public static AutomationElement GetSaveAsButton(AutomationElement anyParentElement)
        {
            return anyParentElement.FindFirst(TreeScope.Descendants,
                                                   (Condition)(AutomationElement.NameProperty.AsOperand() == AUTOMATION_CONTROL_NAME_SAVE_AS_BUTTON));
        }

        #endregion Model

        #region IDialog Members

        /// <summary>
        /// Check if the handler is active.
        /// </summary>
        /// <param name="dialogs"></param>
        /// <returns></returns>
        public override bool IsDialogActive(WindowCollection dialogs)
        {
            foreach (Window previousRootElement in dialogs)
            {
                // Each candidate window is wrapped from its native handle; the first match ends
                // the scan.
                var uiAutomationElement = AutomationElement.FromHandle(previousRootElement.Handle);

                if (MatchesUIAutomationElement(uiAutomationElement))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Performs the actual dialog handling. Allows simple dialog sub classes to work.
        /// </summary>
        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());
            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else
            {
                // Without a bar element found earlier there is nothing to press, so CurrentState
                // is left unchanged.
                if (NotificationBar == null)
                {
                    return;
                }

                switch (DismissButton)
                {
                    case DialogButton.CLOSE:
                        // When the button is missing the method returns before CurrentState is
                        // set, so the dialog does not count as handled.
                        var closeButton = GetCloseButton(NotificationBar);
                        if (closeButton == null)
                        {
                            return;
                        }
                        // Waits a second before invoking so the bar finishes loading, as noted for
                        // the Open case.
                        Thread.Sleep(1000);
                        closeButton.PerformInvoke();
                        break;
                    case DialogButton.CANCEL:
                        // Sometimes cancel will actually close the dialog when no downloads are in progress.
                        var cancelButton = GetCancelButton(NotificationBar);
                        if (cancelButton == null)
                        {
                            // Falls back to Close when no enabled, invokable Cancel exists.
                            cancelButton = GetCloseButton(NotificationBar);
                        }
                        if (cancelButton == null)
                        {
                            return;
                        }
                        Thread.Sleep(1000);
                        cancelButton.PerformInvoke();
                        break;
                    case DialogButton.OPEN:
                        var openButton = GetOpenButton(NotificationBar);
                        if (openButton == null)
                        {
                            return;
                        }
                        Thread.Sleep(1000); //let the prompt finish loading.
                        openButton.PerformInvoke();
                        break;
                    case DialogButton.RUN:
                        var runButton = GetRunButton(NotificationBar);
                        if (runButton == null)
                        {
                            return;
                        }
                        Thread.Sleep(1000);
                        runButton.PerformInvoke();
                        break;
                    case DialogButton.SAVE:
                        var saveButton = GetSaveButton(NotificationBar);
                        if (saveButton == null)
                        {
                            return;
                        }
                        Thread.Sleep(1000);
                        saveButton.PerformInvoke();
                        break;
                    default:
                        // Any other button value is an error and skips the Handled state below.
                        CurrentState = DialogCurrentState.InError;
                        TraceInfo.Error.WriteLine("IE9NotificationBar.Handle(): No handler exists for option {0}.", DismissButton);
                        return;
                }

                // Reached only after a button was actually invoked.
                CurrentState = DialogCurrentState.Handled;
            }
        }

        #endregion
    }
}
