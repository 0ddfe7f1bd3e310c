using System;
using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles an HTTP logon dialog: OK logs on with UserName and Password, CANCEL and CLOSE
    /// dismiss it.
    /// </summary>
    public class LogonDialog : BaseDialog, IDialog
    {
        /// <summary>
        /// The caption of Internet Explorer's logon window.
        /// </summary>
        internal const string IE_TITLE = "Windows Security";

        /// <summary>
        /// The caption of the logon window's OK button.
        /// </summary>
        internal static string OK_BUTTON_TITLE = HandlerPerformersConstants.OK_BUTTON_TITLE;

        private ILogOnHandlePerformer _handlePerformer;

        public LogonDialog(Browser parentBrowser, string userName, string password, DialogButton dismissButton)
            : base(parentBrowser, dismissButton)
        {
            if (dismissButton != DialogButton.OK && dismissButton != DialogButton.CANCEL && dismissButton != DialogButton.CLOSE)
            {
                throw new ArgumentException("Logon dialogs can only be dismissed using an OK, CANCEL or CLOSE button");
            }
            UserName = userName;
            Password = password;
        }

        /// <summary>
        /// Creates the logon handler of the browser.
        /// </summary>
        public static LogonDialog CreateLogonDialog(Browser parentBrowser, string userName, string password, DialogButton dismissButton)
        {
            CheckParentBrowser(parentBrowser);
            return new LogonDialog(parentBrowser, userName, password, dismissButton);
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Logon)
            {
                _handlePerformer = new HeadlessLogOnDialogPerformer(targetBrowser, this.DismissButton);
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
                    ILogOnDialogMatch logOn = this.DialogMatchProvider?.CreateDialogMatch<ILogOnDialogMatch>(ParentBrowser.BrowserType, element);
                    if (logOn != null && logOn.Success)
                    {
                        _handlePerformer = new CommonLogOnDialogPerformer(ParentBrowser.Window, DismissButton);
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitleOrMatch<ILogOnDialogMatch>(dialogs, IE_TITLE, ie => _handlePerformer = ie
                ? (ILogOnHandlePerformer)new IELogOnDialogPerformer(Window, DismissButton)
                : new CommonLogOnDialogPerformer(Window, DismissButton));
        }

        /// <summary>
        /// Runs the custom handler when there is one (not for DevTools-managed browsers, whose
        /// dialog is answered and the handler marked InError), else the performer of the match.
        /// </summary>
        public override void Handle()
        {
            HandleWithPerformer(_handlePerformer == null ? null : (Action)(() => _handlePerformer.Perform(UserName, Password)));
        }
    }
}
