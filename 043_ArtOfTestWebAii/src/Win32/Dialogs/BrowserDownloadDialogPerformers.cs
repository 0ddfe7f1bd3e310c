using System.Windows.Automation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using System.Windows.Input;
using System.Threading;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    #region Firefox Dialog Performers

    #region Firefox 74 and 75 Dialog Performers
    
    /// <summary>
    /// For Firefox 74 and 75 - Firefox dialogs are built using California Light MUI.
    /// The dialogs class name has changed to MozillaDialogClass
    /// The window is no longer responsive to events like Focus, SetActive, or WaitForStable
    /// </summary>
    internal class FirefoxOpenPreDownloadDialogPerformer : IDialogHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;
        private AutomationElement _openRadio;
        private AutomationElement _saveRadio;
        private AutomationElement _okButton;

        public FirefoxOpenPreDownloadDialogPerformer(Window window, DialogButton dismissButton, AutomationElement openRadio, AutomationElement saveRadio, AutomationElement okButton)
        {
            _window = window;
            _dismissButton = dismissButton;
            _openRadio = openRadio;
            _saveRadio = saveRadio;
            _okButton = okButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            //AutomationExtensions.FocusAndActivate is not used here as it fails
            //with the California Light MUI version of Firefox

            _window.SetFocus();
            _window.SetActive();
            // The window no longer reports when it is stable, so a fixed two-second wait stands in
            // before the radio buttons are invoked.
            Thread.Sleep(2000);

            switch (_dismissButton)
            {
                // The radio button only selects the choice; the dialog does not close until OK is
                // invoked.
                case DialogButton.OPEN:
                    _openRadio.PerformInvoke();
                    _okButton.PerformInvoke();
                    break;

                case DialogButton.SAVE:
                    _saveRadio.PerformInvoke();
                    _okButton.PerformInvoke();
                    break;

                // Cancel closes the window rather than pressing a button.
                case DialogButton.CANCEL:
                    _window.Close();
                    break;
            }

        }

        #endregion

    }

    internal class FirefoxBinaryPreDownloadDialogPerformer : IDialogHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;

        public FirefoxBinaryPreDownloadDialogPerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            // Keystrokes go to whatever window has focus, so the SetFocus and SetActive calls
            // before them must stay.
            Desktop desktop = new Desktop(Manager.Current);

            //AutomationExtensions.FocusAndActivate is not used here as it fails
            //with the California Light MUI version of Firefox

            _window.SetFocus();
            _window.SetActive();
            Thread.Sleep(2000);

            switch (_dismissButton)
            {
                // Save and Open send the same keys, so both choose the first radio button.
                case DialogButton.SAVE:
                case DialogButton.OPEN:
                    //Tab twice, Enter to select first radio button and ignore extension warning, this is
                    //to work around the fact we can't automate the unnamed radio buttons
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return, 10);
                    break;
                case DialogButton.CANCEL:
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape, 10);
                    break;
            }
        }

        #endregion
    }

    #endregion Firefox 74 and 75 Dialog Performers

    #endregion Firefox Dialog Performers

    #region Chrome Dialog Performers

    /// <summary>
    /// Responsible for performing actions when Chrome's download in progress dialog is launch
    /// </summary>
    internal class ChromeDownloadInProgressDialogPerformer : IDialogHandlePerformer
    {
        private readonly Window browserWindow;
        private readonly AutomationElement closeButton;
        public ChromeDownloadInProgressDialogPerformer(Window browserWindow, AutomationElement closeButton)
        {
            this.browserWindow = browserWindow;
            this.closeButton = closeButton;
        }

        /// <summary>
        /// Presses the close button on the download bar.  Chrome does not show the dialog again if the close button is pressed again.
        /// </summary>
        public void Perform()
        {
            // A null close button means there is nothing to press and the dialog is left as is.
            if (closeButton != null)
            {
                closeButton.PerformInvoke();
            }
        }
    }

    #endregion Chrome Dialog Performers

    #region Edge Chromium Dialog Performers

    internal class EdgeChromiumDownloadInProgressDialogPerformer : IDialogHandlePerformer
    {
        private readonly Window browserWindow;
        private readonly AutomationElement closeButton;
        public EdgeChromiumDownloadInProgressDialogPerformer(Window browserWindow, AutomationElement closeButton)
        {
            this.browserWindow = browserWindow;
            this.closeButton = closeButton;
        }

        /// <summary>
        /// Presses the X/close button.  Edge Chronium does not show the dialog again if the close button is pressed again.
        /// Cannot use the close button AutomationElement's Invoke() or PerformInvoke() as the X shows as disabled
        /// and provides no clickable point.
        /// </summary>
        public void Perform()
        {
            // A null close button skips the keystroke entirely.
            if (closeButton != null)
            {
                using (Desktop desktop = new Desktop(Manager.Current))
                {
                    // Focus must reach the close button before Escape is sent, because the key
                    // goes to the focused element.
                    closeButton.SetFocus();
                    //Escape key will activate the close button
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape, 10);
                }                                                                    
            }
        }
    }

    internal class EdgeChromiumOpenDownloadDialogPerformer : IDialogHandlePerformer
    {
        private Window window;
        private DialogButton dismissButton;
        private AutomationElement openButton;
        private AutomationElement saveAsButton;
        private AutomationElement optionsButton;

        public EdgeChromiumOpenDownloadDialogPerformer(Window window,
                                                  DialogButton dismissButton,
                                                  AutomationElement openButton,
                                                  AutomationElement saveAsButton,
                                                  AutomationElement optionsButton)
        {
            this.window = window;
            this.dismissButton = dismissButton;
            this.openButton = openButton;
            this.saveAsButton = saveAsButton;
            this.optionsButton = optionsButton;
        }
        public void Perform()
        {
            using (Desktop desktop = new Desktop(Manager.Current))
            {
                window.SetFocus();
                window.SetActive();
                // This waits for the window to stay unchanged, with 500 and 5000 as the wait
                // settings.
                window.WaitForStable(500, 5000);
                switch (dismissButton)
                {
                    case DialogButton.OPEN:
                    case DialogButton.RUN:                        
                        // The two-second pause gives focus time to settle before Return is sent to
                        // the button.
                        openButton.SetFocus();
                        Thread.Sleep(2000);
                        desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return, 10);
                        break;
                    case DialogButton.SAVE:
                        saveAsButton.SetFocus();
                        Thread.Sleep(2000);
                        desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return, 10);
                        break;
                    case DialogButton.CANCEL:
                        saveAsButton.SetFocus();
                        Thread.Sleep(2000);
                        //Click Save as button to show context menu
                        System.Windows.Point clickablePoint;
                        // If TryGetClickablePoint fails, the click still goes ahead whenever it
                        // left a non-zero point; a zero point skips the whole context-menu
                        // sequence.
                        if (saveAsButton.TryGetClickablePoint(out clickablePoint) == true || (clickablePoint.X != 0 || clickablePoint.Y != 0))
                        {
                            //Turn off action annotations when using keyboards/windows or Mouse class
                            //There should not be any kind of screenshots taken while templating
                            desktop.Mouse.ShouldSkipActionAnnotation = true;
                            desktop.Mouse.Click(MouseClickType.RightClick, (int)clickablePoint.X, (int)clickablePoint.Y);                            
                            Thread.Sleep(2000);
                            // Up from the freshly opened context menu selects the last entry, and
                            // Return activates it.
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Up, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return, 10);                            
                            Thread.Sleep(2000);
                            //Closes the context menu
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape, 10);
                        }
                        break;
                }
            }
        }
    }

    #endregion Edge Chromium Dialog Performers
}
