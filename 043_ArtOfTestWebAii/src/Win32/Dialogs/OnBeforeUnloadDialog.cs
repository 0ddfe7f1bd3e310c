/*
 * Represents a page-leaving confirmation dialog and, while detecting it, chooses the performer
 * that will later dismiss it. Detection runs through one of three paths. MatchesCDPDialogType
 * handles CDP-reported dialogs, and MatchesUIAutomationElement tests a single element.
 * IsDialogActive scans a window collection, by title and text for Internet Explorer and through
 * the match provider for other browsers. Each successful match stores a performer in
 * _handlePerformer, so one of them must succeed before Handle does anything by default. Handle
 * then runs either a user delegate or the stored performer and records the resulting state.
 */
using System;
using System.Text;
using System.Windows.Automation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common;
using System.IO;
using System.Threading;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Confirm Navigation Dialog. This is the dialog that is invoked when an event (usually beforeunload) handler invokes a confirm dialog.
    /// Most commonly known as a page leaving confirmation dialog.
    /// </summary>
    public class OnBeforeUnloadDialog : BaseDialog, IDialog
    {
        /// <summary>
        /// IE 8.0 OK Button ID. 
        /// </summary>
        internal const int OK_BUTTON_ID = 1;

        /// <summary>
        /// IE 8.0 Cancel Button ID. 
        /// </summary>
        internal const int CANCEL_BUTTON_ID = 2;

        /// <summary>
        /// Localized title read from a string resource in ieframe.dll.mui under the MUI directory;
        /// the third argument holds the English text. Being static, it is read once when the type
        /// is initialized.
        /// </summary>
        internal static string IE80_CONFIRM_EXIT_TITLE = MUI.GetString(System.IO.Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui"), 726, "Internet Explorer");
        /// <summary>
        /// Subtitle text used for IE 7 and 8 matching, read the same way from mshtml.dll.mui.
        /// </summary>
        internal static string IE80_SUBTITLE = MUI.GetString(System.IO.Path.Combine(MUI.MUIDirectory, "mshtml.dll.mui"), 8194, "Are you sure you want to navigate away from this page?");
        internal struct Win7OnBeforeUnloadDialog
        {
            public const int OKIdx = 14;
            public const int CancelIdx = 16;
        }

        /// <summary>
        /// IE 9.0 Title for the OK button. If no subtitle is specified and this matches, onbeforeunload dialog will be fired
        /// </summary>
        internal static string IE90_OK_BUTTON_TITLE = MUI.GetString(System.IO.Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui"), 12680, "&Leave this page");

        /// <summary>
        /// IE 9.0 Title for the cancel button.
        /// </summary>
        internal static string IE90_CANCEL_BUTTON_TITLE = MUI.GetString(System.IO.Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui"), 12681, "&Stay on this page");

        /// <summary>
        /// The title for IE 11 and later is a literal rather than a resource lookup. Its text check
        /// reuses the IE 9 OK-button title.
        /// </summary>
        internal static string IE11_CONFIRM_EXIT_TITLE = "Windows Internet Explorer";

        /// <summary>
        /// Set by whichever match method succeeds most recently, and run by Handle. While it is
        /// null, the default Handle path does nothing.
        /// </summary>
        private IDialogHandlePerformer _handlePerformer;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentBrowser"></param>
        /// <param name="dismissButton"></param>
        public OnBeforeUnloadDialog(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton)
        {
            // Checked after the base constructor has run. Only OK, CANCEL and CLOSE are accepted,
            // so passing SAVE, for example, throws here.
            if (dismissButton != DialogButton.CANCEL &&
                dismissButton != DialogButton.OK &&
                dismissButton != DialogButton.CLOSE)
            {
                throw new ArgumentException("Confirm Navigation dialogs can only be dismissed using an OK, CANCEL, or CLOSE button");
            }
        }

        /// <summary>
        /// Creates the dialog for the supported browser types.
        /// </summary>
        public static OnBeforeUnloadDialog CreateOnBeforeUnloadDialog(Browser parentBrowser, DialogButton dismissButton)
        {
            // Every listed browser type gets the same dialog class, and browser-specific behaviour
            // is decided later in the match methods. Any other type, such as NativeApp, throws.
            switch (parentBrowser.BrowserType)
            {
                case BrowserType.InternetExplorer:
                case BrowserType.FireFox:
                case BrowserType.Safari:
                case BrowserType.Chrome:
                case BrowserType.MicrosoftEdge:
                case BrowserType.EdgeChromium:
                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    return new OnBeforeUnloadDialog(parentBrowser, dismissButton);
                default:
                    throw new ArgumentException("Browser of unsupported type", "parentBrowser");
            }
        }

        /// <summary>
        /// CDP path: a BeforeUnload notification alone counts as a match, and the performer is
        /// built from the target browser and this dialog's dismiss button. Any other dialog type
        /// returns false and leaves _handlePerformer unchanged.
        /// </summary>
        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.BeforeUnload)
            {
                //We don't have a previous CDPMessage to link with the dialog so we just have to guess the dismiss action here.                
                _handlePerformer = new HeadlessConfirmHandlePerformer(targetBrowser, this.DismissButton, dialogType);
                return true;
            }            
            return false;
        }


        /// <summary>
        /// Check if the matches the specified UIAutomationElement
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool MatchesUIAutomationElement(AutomationElement element)
        {
            bool bRet = false;

            // For each listed browser, the match provider is asked for a confirm match on the
            // element. If the provider is null or the match fails, bRet stays false and the
            // performer is not replaced. A successful match binds the performer to the parent
            // browser window, not to the element.
            switch (ParentBrowser.BrowserType)
            {
                case BrowserType.Chrome:
                    IConfirmDialogMatch confirm_chrome = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.Chrome, element);
                    if (confirm_chrome != null && confirm_chrome.Success == true)
                    {
                        _handlePerformer = new CommonConfirmHandlePerformer(ParentBrowser.Window, DismissButton);
                        bRet = true;
                    }
                    break;

                case BrowserType.EdgeChromium:
                    IConfirmDialogMatch confirm_edgechromium = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.EdgeChromium, element);
                    if (confirm_edgechromium != null && confirm_edgechromium.Success == true)
                    {
                        _handlePerformer = new CommonConfirmHandlePerformer(ParentBrowser.Window, DismissButton);
                        bRet = true;
                    }
                    break;

                case BrowserType.FireFox:
                    IConfirmDialogMatch confirm_firefox = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.FireFox, element);
                    if (confirm_firefox != null && confirm_firefox.Success == true)
                    {
                        _handlePerformer = new CommonConfirmHandlePerformer(ParentBrowser.Window, DismissButton);
                        bRet = true;
                    }
                    break;

                case BrowserType.MicrosoftEdge:
                    IConfirmDialogMatch confirm_edge = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.MicrosoftEdge, element);
                    if (confirm_edge != null && confirm_edge.Success == true)
                    {
                        _handlePerformer = new CommonConfirmHandlePerformer(ParentBrowser.Window, DismissButton);
                        bRet = true;
                    }
                    break;
                // NativeApp, Internet Explorer, Safari and any unlisted type never match through
                // this method.
                case BrowserType.NativeApp:
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Check if the dialog is active
        /// </summary>
        /// <param name="dialogs"></param>
        /// <returns></returns>
        public override bool IsDialogActive(ArtOfTest.Common.Win32.WindowCollection dialogs)
        {
            bool bRet = false;

            // wait for 50 ms to ensure that the dialog is fully loaded
            Thread.Sleep(50);

            // The 50 ms sleep above runs on every call, whatever the browser type, so each poll of
            // this method costs at least that long.
            switch (ParentBrowser.BrowserType)
            {
                case BrowserType.InternetExplorer:
                    // Internet Explorer.
                    Version ieVersion = new Version(ParentBrowser.Version);

                    string confirmExit = null;
                    string subTitle = null;
                    // A ParentBrowser.Version string that is not a valid version throws here.
                    // Trace: "11.0" takes the IE 11 title with the IE 9 OK-button text. "10.0" and
                    // "9.0" take the IE 8 title with that same button text. "8.0" and "7.0" use
                    // the IE 8 title and subtitle. Below 7, both strings stay null.
                    if (ieVersion.Major >= 11)
                    {
                        confirmExit = IE11_CONFIRM_EXIT_TITLE;
                        subTitle = IE90_OK_BUTTON_TITLE;
                    }
                    else if (ieVersion.Major >= 9)
                    {
                        confirmExit = IE80_CONFIRM_EXIT_TITLE;
                        subTitle = IE90_OK_BUTTON_TITLE;
                    }
                    else if (ieVersion.Major >= 7)
                    {
                        confirmExit = IE80_CONFIRM_EXIT_TITLE;
                        subTitle = IE80_SUBTITLE;
                    }

                    // Windows internet explorer
                    if (IsDialogActiveByTitleAndTextContent(dialogs, confirmExit, false, subTitle))
                    {
                        // The IE performer receives this dialog's own Window property, not an
                        // entry from the dialogs collection.
                        _handlePerformer = new IEOnBeforeUnloadDialogPerformer(Window, DismissButton);
                        bRet = true;
                    }
                    break;

                #region FIREFOX
                case BrowserType.FireFox:
                    #region Firefox 74
                    // Each window is wrapped as an automation element and tested in order. The
                    // first successful match wins, and the loop stops with the performer bound to
                    // that specific dialog window.
                    foreach (Window dialog in dialogs)
                    {
                        AutomationElement element = AutomationElement.FromHandle(dialog.Handle);
                        IConfirmDialogMatch confirm = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.FireFox, element);
                        if (confirm != null && confirm.Success == true)
                        {
                            _handlePerformer = new CommonConfirmHandlePerformer(dialog, DismissButton);
                            bRet = true;
                            break;
                        }
                    }
                    #endregion

                    break;

                #endregion


                #region Chrome
                // Chrome uses the same scan as Firefox, asking for a Chrome confirm match.
                case BrowserType.Chrome:
                    foreach (Window dialog in dialogs)
                    {
                        AutomationElement element = AutomationElement.FromHandle(dialog.Handle);
                        IConfirmDialogMatch confirm = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.Chrome, element);
                        if (confirm != null && confirm.Success == true)
                        {
                            _handlePerformer = new CommonConfirmHandlePerformer(dialog, DismissButton);
                            bRet = true;
                            break;
                        }
                    }
                    break;
                #endregion

                // Edge Chromium uses the same scan, with the EdgeChromium match type.
                case BrowserType.EdgeChromium:
                    foreach (Window dialog in dialogs)
                    {
                        AutomationElement element = AutomationElement.FromHandle(dialog.Handle);
                        IConfirmDialogMatch confirm = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.EdgeChromium, element);
                        if (confirm != null && confirm.Success == true)
                        {
                            _handlePerformer = new CommonConfirmHandlePerformer(dialog, DismissButton);
                            bRet = true;
                            break;
                        }
                    }
                    break;


                #region Safari
                case BrowserType.Safari:
                    foreach (Window dialog in dialogs)
                    {
                        AutomationElement element = AutomationElement.FromHandle(dialog.Handle);
                        IConfirmDialogMatch confirm = this.DialogMatchProvider?.CreateDialogMatch<IConfirmDialogMatch>(BrowserType.MicrosoftEdge, element);
                        if (confirm != null && confirm.Success == true)
                        {
                            _handlePerformer = new CommonConfirmHandlePerformer(dialog, DismissButton);
                            bRet = true;
                            break;
                        }
                    }
                    break;
                    #endregion
            }

            // Returns false when nothing matched. In that case _handlePerformer keeps whatever an
            // earlier call stored.
            return bRet;
        }


        /// <summary>
        /// Handles the observed dialog
        /// </summary>
        public override void Handle()
        {
            // The before-handle event is raised first on every path, including the CDP early
            // return.
            this.OnBeforeHandle(new EventArgs());

            // If there's a user supplied handler
            if (HandlerDelegate != null)
            {
                // For a CDP-managed browser the user delegate is never called. The stored
                // performer still dismisses the dialog so loading can continue, and the dialog is
                // marked InError with an explanatory text. The ?. operator skips Perform when no
                // match has set a performer.
                if (this.ParentBrowser != null && this.ParentBrowser.IsCDPManaged)
                {                    
                    _handlePerformer?.Perform(); // dismiss the dialog to allow the browser to load
                    this.CurrentState = DialogCurrentState.InError;
                    this.ErrorText = "Custom dialog handlers are not supported by headless browsers.";
                    return;
                }                                    
                // Otherwise the delegate receives this dialog and does all the handling.
                // CurrentState is not changed on this path.
                HandlerDelegate(this);
            }
            // Default behavior
            else
            {
                // Default path: the state becomes Handled only when a performer exists and Perform
                // returns without throwing. Any exception is swallowed, and the state stays as it
                // was.
                try
                {
                    if (_handlePerformer != null)
                    {
                        _handlePerformer.Perform();
                        this.CurrentState = DialogCurrentState.Handled;
                    }
                }
                catch { } // ignore errors
            }
        }

    }
}
