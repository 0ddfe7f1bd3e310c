using System;
using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles a JavaScript alert: OK accepts it, CLOSE dismisses it.
    /// </summary>
    public class AlertDialog : BaseDialog, IDialog
    {
        /// <summary>
        /// The caption of Internet Explorer's alert and confirm windows.
        /// </summary>
        internal const string IE_TITLE = "Message from webpage";

        private IDialogHandlePerformer _handlePerformer;

        public AlertDialog(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton)
        {
            if (dismissButton != DialogButton.OK && dismissButton != DialogButton.CLOSE)
            {
                throw new ArgumentException("Alert dialogs can only be dismissed using an OK or CLOSE button");
            }
        }

        /// <summary>
        /// Creates the alert handler of the browser.
        /// </summary>
        public static AlertDialog CreateAlertDialog(Browser parentBrowser, DialogButton dismissButton)
        {
            CheckParentBrowser(parentBrowser);
            return new AlertDialog(parentBrowser, dismissButton);
        }

        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Alert)
            {
                _handlePerformer = new HeadlessAlertHandlePerformer(targetBrowser, this.DismissButton);
                return true;
            }
            return false;
        }

        public override bool MatchesUIAutomationElement(AutomationElement element)
        {
            switch (ParentBrowser.BrowserType)
            {
                case BrowserType.Chrome:
                case BrowserType.EdgeChromium:
                case BrowserType.FireFox:
                case BrowserType.MicrosoftEdge:
                    IAlertDialogMatch alert = this.DialogMatchProvider?.CreateDialogMatch<IAlertDialogMatch>(ParentBrowser.BrowserType, element);
                    if (alert != null && alert.Success)
                    {
                        // CLOSE has no button of its own: the keys of the common performer close it.
                        _handlePerformer = DismissButton == DialogButton.OK
                            ? (IDialogHandlePerformer)new PerformInvokeAlertHandlePerformer(alert.OkButton)
                            : new CommonAlertHandlePerformer(ParentBrowser.Window, DismissButton);
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitleOrMatch<IAlertDialogMatch>(dialogs, IE_TITLE, ie => _handlePerformer = ie
                ? (IDialogHandlePerformer)new IEAlertHandlePerformer(Window, DismissButton)
                : new CommonAlertHandlePerformer(Window, DismissButton));
        }

        /// <summary>
        /// Runs the custom handler when there is one (not for DevTools-managed browsers, whose
        /// dialog is dismissed and the handler marked InError), else the performer of the match.
        /// </summary>
        public override void Handle()
        {
            HandleWithPerformer(_handlePerformer == null ? null : (Action)_handlePerformer.Perform);
        }
    }
}
