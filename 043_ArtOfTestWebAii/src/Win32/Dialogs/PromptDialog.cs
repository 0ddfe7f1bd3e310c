/*
 * Handles a browser's JavaScript prompt dialog by entering the given text and then dismissing the
 * dialog with the requested button. PrompDialogFactory maps the parent browser's type to one of
 * four BaseDialog subclasses. Each subclass can report whether its dialog is showing, by window
 * caption, by a UI Automation element or by a DevTools dialog event. Its Handle method raises
 * OnBeforeHandle and then either passes the dialog to HandlerDelegate or types the text and
 * presses the button itself. Handle sets CurrentState to Handled only when that default path
 * finishes, and it swallows exceptions thrown inside its try block.
 */
using System;
using System.Linq;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Text.RegularExpressions;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    public static class PrompDialogFactory
    {
        /// <summary>
        /// Headless Chrome and headless Edge Chromium share the Chrome handler, and any browser
        /// type not listed here throws a plain Exception.
        /// </summary>
        public static BaseDialog CreateDialog(Browser parentBrowser, DialogButton dismissButton, string text)
        {
            switch(parentBrowser.BrowserType)
            {
                case BrowserType.InternetExplorer:
                    return new IEPromptDialog(parentBrowser, dismissButton, text);
                case BrowserType.FireFox :
                    return new FireFoxPromptDialog(parentBrowser, dismissButton, text);
                case BrowserType.Chrome:
                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    return new ChromePromptDialog(parentBrowser, dismissButton, text);
                case BrowserType.Safari:
                    return new SafariPromptDialog(parentBrowser, dismissButton, text);
                default:
                    throw new Exception("Cannot create prompt dialog for this browser type");
            }
        }
    }


    /// <summary>
    /// Finds the prompt by its window caption and, unless a custom handler takes over, types the
    /// text and clicks native buttons located by their control IDs in the dialog window.
    /// </summary>
    public class IEPromptDialog : BaseDialog
    {
        /// <summary>
        /// The usual Title of this Dialog
        /// </summary>
        public static readonly string USUAL_TITLE = "Explorer User Prompt";

        /// <summary>
        /// Some vary dialogs regex Titles 
        /// </summary>
        public static readonly Regex TITLE_REGEX = new Regex("^*needs some information$");
        
        /// <summary>
        /// These are Win32 control IDs within the prompt window. Handle combines the two button IDs
        /// with Window.Handle to address the OK and Cancel buttons directly.
        /// </summary>
        public const int EDIT_ID = 8133;
        public const int OK_BUTTON_ID = 1;
        public const int CANCEL_BUTTON_ID = 2;
        
        /// <summary>
        /// This is the text to enter into the prompt. When it is null, nothing is typed before the
        /// dialog is dismissed.
        /// </summary>
        string _text;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentBrowser"></param>
        /// <param name="dismissButton"></param>
        /// <param name="text"></param>
        internal IEPromptDialog(Browser parentBrowser, DialogButton dismissButton, string text)
            : base(parentBrowser, dismissButton)
        {
            _text = text;
        }

        /// <summary>
        /// Returns true as soon as any window's caption starts with USUAL_TITLE or matches
        /// TITLE_REGEX. Windows with a null caption are skipped, and an empty collection gives
        /// false.
        /// </summary>
        public override bool IsDialogActive(WindowCollection dialogs)
        {
            foreach (Window window in dialogs)
            {
                if (window.Caption != null) {
                    if (window.Caption.StartsWith(USUAL_TITLE)) {
                        return true;
                    }
                    if (TITLE_REGEX.IsMatch(window.Caption)) {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void Handle()
        {
            // Raised first, so subscribers see the dialog before either the custom delegate or the
            // default path runs.
            OnBeforeHandle(new EventArgs());

            // If we are still here then no one handled this dialog
            // use default behavior for this type of dialog
            if (HandlerDelegate != null)
            {

                // A custom delegate replaces the default behaviour completely. Handle does not set
                // CurrentState on this branch.
                HandlerDelegate(this);
            }
            else
            {
                try
                {
                    Desktop desktop = new Desktop(Manager.Current);
                    // Focus is set and the window is allowed to settle before typing, because the
                    // desktop keyboard sends keys to whatever control has focus, not to a chosen
                    // one.
                    Window.SetFocus();
                    Window.WaitForStable(500, 5000);

                    // Get the OK and Cancel buttons
                    // (found all IDs by using Spy++)
                    Button button = new Button(Window.Handle, OK_BUTTON_ID);
                    Button cancel = new Button(Window.Handle, CANCEL_BUTTON_ID);

                    if (_text != null)
                    {
                        desktop.KeyBoard.TypeText(_text, 10);
                    }

                    // A DismissButton value other than OK, CANCEL or CLOSE clicks nothing here,
                    // yet the state below is still set to Handled.
                    switch (DismissButton)
                    {
                        case DialogButton.OK:
                            button.Click();
                            break;
                        case DialogButton.CANCEL:
                            cancel.Click();
                            break;
                        case DialogButton.CLOSE:
                            // CLOSE closes the window itself instead of pressing either button.
                            Window.Close();
                            break;
                    }

                    CurrentState = DialogCurrentState.Handled;
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Recognises the prompt through UI Automation. MatchesUIAutomationElement must run before
    /// Handle, because it stores the dialog element that Handle reads.
    /// </summary>
    public class FireFoxPromptDialog : BaseDialog, IDialogUIAutomation
    {
        string _text;
        protected AutomationElement _dialogElement = null;

        public FireFoxPromptDialog(Browser parentBrowser, DialogButton dismissButton, string text)
            : base(parentBrowser, dismissButton)
        {
            _text = text;
        }

        /// <summary>
        /// The cheap checks run first: the element must have an empty name and the Custom control
        /// type. Only after that is the dialog looked up under the active browser's window, and it
        /// is accepted only if it has OK, Cancel and an Edit child.
        /// </summary>
        public bool MatchesUIAutomationElement(AutomationElement element)
        {
            if (element.Current.Name != string.Empty)
                return false;

            if (element.Current.ControlType != ControlType.Custom)
                return false;

            // Get the active browser
            Browser activeBrowser = Manager.Current.ActiveBrowser;
            if(activeBrowser==null)
                return false;

            // this is what distinguishes prompt from other dialogs
            // OK and Cancel buttons and an Edit preset inside
            _dialogElement = FF4DialogHelper.GetDialog(activeBrowser.Window.Handle, activeBrowser.Version);
            // The element found here stays in _dialogElement for Handle, which does nothing while
            // the field is null.
            if (_dialogElement != null)
            {
                if (FF4DialogHelper.GetOKButton(_dialogElement) == null)
                    return false;
                if (FF4DialogHelper.GetCancelButton(_dialogElement) == null)
                    return false;
                AutomationElement editBox = _dialogElement.GetControlFirstChild(delegate(AutomationElement child)
                {
                    if (child.Current.ControlType == ControlType.Edit)
                        return true;
                    return false;
                });
                if (editBox == null)
                    return false;
                return true;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            // since this FF version does not have a proper way of retrieving this dialog,
            // match it by an empty title
            return IsDialogActiveByTitle(dialogs, string.Empty);
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            // If we are still here then no one handled this dialog
            // use default behavior for this type of dialog
            if (HandlerDelegate != null)
            {

                HandlerDelegate(this);
            }
            else
            {
                try
                {
                    // A null element means no matching dialog was found, so Handle returns without
                    // typing anything or changing CurrentState.
                    if (_dialogElement == null)
                        return;

                    Desktop d = new Desktop(Manager.Current);

                    if (_text != null)
                    {
                        // Keys go to the focused control, and unlike the IE and Chrome paths, no
                        // SetFocus or wait step comes before them here.
                        d.KeyBoard.TypeText(_text, 10);
                    }

                    // click on selected button
                    AutomationElement button = null;
                    switch (DismissButton)
                    {
                        case DialogButton.OK:
                            button = FF4DialogHelper.GetOKButton(_dialogElement);
                            break;
                        case DialogButton.CANCEL:
                        // CLOSE has no separate control on this dialog and is mapped to the Cancel
                        // button.
                        case DialogButton.CLOSE:
                            button = FF4DialogHelper.GetCancelButton(_dialogElement);
                            break;
                    }

                    button.PerformInvoke();                    
                    CurrentState = DialogCurrentState.Handled;
                    
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Serves both windowed and headless Chromium. A prompt reported over DevTools is answered
    /// through a performer object; otherwise the dialog is found by its caption and driven with
    /// keystrokes.
    /// </summary>
    public class ChromePromptDialog : BaseDialog
    {
        string _text;
        /// <summary>
        /// With the trailing $, a caption such as "The page at x says:" matches only if it ends
        /// right after "says:".
        /// </summary>
        Regex _regex = new Regex("The page at .* says:$");

        /// <summary>
        /// Set when the browser reported the prompt through its DevTools connection.
        /// </summary>
        IPromptHandlePerformer _headlessPerformer;

        public ChromePromptDialog(Browser parentBrowser, DialogButton dismissButton, string text)
            : base(parentBrowser, dismissButton)
        {
            _text = text;
        }

        /// <summary>
        /// Only a Prompt event is claimed. Claiming it also creates the performer that sends Handle
        /// down the DevTools path, so this must run before Handle for that path to be taken.
        /// </summary>
        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Prompt)
            {
                // DismissButton is an enum value passed now, so the performer keeps the button
                // chosen at this moment.
                _headlessPerformer = new HeadlessPromptHandlePerformer(targetBrowser, DismissButton);
                return true;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            foreach (Window window in dialogs)
            {
                if (window.Caption != null && _regex.IsMatch(window.Caption))
                {
                    return true;
                }
            }
            return false;
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            // If we are still here then no one handled this dialog
            // use default behavior for this type of dialog
            if (HandlerDelegate != null)
            {

                HandlerDelegate(this);
            }
            else
            {
                // This branch runs outside the try block, so an exception from Perform reaches the
                // caller and CurrentState stays unchanged.
                if (_headlessPerformer != null)
                {
                    // The DevTools connection answers the prompt with the text; nothing is typed.
                    _headlessPerformer.Perform(_text);
                    CurrentState = DialogCurrentState.Handled;
                    return;
                }
                try
                {
                    Desktop desktop = new Desktop(Manager.Current);
                    Window.SetFocus();
                    Window.WaitForStable(500, 5000);

                    if (_text != null)
                    {
                        desktop.KeyBoard.TypeText(_text, 10);
                    }

                    // The key sequence relies on tab order starting from the edit box: OK is one
                    // Tab away, Cancel is two, and Space presses the focused button. CLOSE is
                    // treated as Cancel.
                    switch (DismissButton)
                    {
                        case DialogButton.OK:
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Space, 100);
                            break;
                        case DialogButton.CANCEL:
                        case DialogButton.CLOSE:
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Space, 100);
                            break;
                    }
                    CurrentState = DialogCurrentState.Handled;

                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Recognised by an empty window title and then driven entirely by keyboard, in the same way as
    /// the windowed Chrome prompt.
    /// </summary>
    public class SafariPromptDialog : BaseDialog
    {
        string _text;

        public SafariPromptDialog(Browser parentBrowser, DialogButton dismissButton, string text)
            : base(parentBrowser, dismissButton)
        {
            _text = text;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitle(dialogs, string.Empty);
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());
            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else
            {
                try
                {
                    Desktop desktop = new Desktop(Manager.Current);
                    Window.SetFocus();
                    // The wait lets the dialog finish appearing before any keys are sent, since a
                    // key sent too early could land in another window.
                    Window.WaitForStable(500, 5000);

                    // note: the edit box is not always properly focused,
                    // so tab twice before typing
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                    // With null text the two Tabs still run, so the button sequence below always
                    // starts from the same focus.
                    if (_text != null)
                    {
                        desktop.KeyBoard.TypeText(_text, 10);
                    }

                    // Uses the same tab-order scheme as the Chrome path: one Tab for OK, two for
                    // Cancel, with CLOSE again falling back to Cancel.
                    switch (DismissButton)
                    {
                        case DialogButton.OK:
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Space, 100);
                            break;
                        case DialogButton.CANCEL:
                        case DialogButton.CLOSE:
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 10);
                            desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Space, 100);
                            break;
                    }
                    // This line is reached only if every key press succeeded, because a failure
                    // jumps to the empty catch and leaves the state unchanged.
                    CurrentState = DialogCurrentState.Handled;
                }
                catch { }
            }
        }
    }
}
