using System;
using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles a JavaScript confirm: OK accepts it, CANCEL and CLOSE dismiss it.
    /// </summary>
    public class ConfirmDialog : BaseDialog, IDialog
    {
        /// <summary>
        /// The caption of Internet Explorer's alert and confirm windows.
        /// </summary>
        internal const string IE_TITLE = "Message from webpage";

        private IDialogHandlePerformer _handlePerformer;

        public ConfirmDialog(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton)
        {
            if (dismissButton != DialogButton.OK && dismissButton != DialogButton.CANCEL && dismissButton != DialogButton.CLOSE)
            {
                throw new ArgumentException("Confirm dialogs can only be dismissed using an OK, CANCEL or CLOSE button");
            }
        }

        /// <summary>
        /// Creates the confirm handler of the browser.
        /// </summary>
        public static ConfirmDialog CreateConfirmDialog(Browser parentBrowser, DialogButton dismissButton)
        {
            CheckParentBrowser(parentBrowser);
            return new ConfirmDialog(parentBrowser, dismissButton);
        }

        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Confirm)
            {
                _handlePerformer = new HeadlessConfirmHandlePerformer(targetBrowser, this.DismissButton, dialogType);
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
                    IConfirmDialogMatch confirm = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(ParentBrowser.BrowserType, element);
                    if (confirm != null && confirm.Success)
                    {
                        _handlePerformer = new PerformInvokeConfirmHandlePerformer(DismissButton == DialogButton.OK ? confirm.OkButton : confirm.CancelButton);
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitleOrMatch<IConfirmDialogMatch>(dialogs, IE_TITLE, ie => _handlePerformer = ie
                ? (IDialogHandlePerformer)new IEConfirmHandlePerformer(Window, DismissButton)
                : new CommonConfirmHandlePerformer(Window, DismissButton));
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
