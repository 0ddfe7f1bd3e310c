/*
 * Enters text into a JavaScript prompt and then confirms or dismisses it. Each performer is built
 * with the window, elements or browser it needs and, where it applies, a DialogButton, and Perform
 * receives the text. The variants either write the edit control directly with WM_SETTEXT and click
 * a known button, type through the desktop keyboard into the focused field and finish with Enter,
 * Escape or Tab and Space, invoke an automation element, or send a HandleDialog command that
 * carries the text to the browser.
 */
using System.Windows.Automation;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class IEPromptHandlePerformer : IPromptHandlePerformer
    {
        private Window _window;
        /// <summary>
        /// A button already located by the caller; Perform clicks it for OK instead of searching by
        /// caption.
        /// </summary>
        private Button _okButton;
        private DialogButton _dismissButton;

        public IEPromptHandlePerformer(Window window, Button okButton, DialogButton dismissButton)
        {
            _window = window;
            _okButton = okButton;
            _dismissButton = dismissButton;
        }

        #region IPromptHandlePerformer Members

        public void Perform(string text)
        {
            Desktop desktop = new Desktop(Manager.Current);
            // create all the children windows NOW !!!!
            System.Collections.Generic.IList<HWND> d = ((HWND)this._window.Handle).Children;
            this._window.SetActive();
            this._window.SetFocus();
            this._window.WaitForStable();

            // Null skips the edit box, but an empty string still goes through WM_SETTEXT and
            // clears it.
            if (text != null)
            {
                // FirstOrNull returns a nullable HWND; when no child has class Edit the text is
                // dropped and the button step still runs.
                HWND? editBox = d.FirstOrNull(h => h.ClassName == "Edit");
                if (editBox.HasValue)
                {

                    // This works beter than setwindowtext (which truncates the string) and WM_CHAR (which is slow)
                    NativeMethods.User32.SendMessage(
                         editBox.Value, (int)Constants.WindowMessages.WM_SETTEXT,
                         System.IntPtr.Zero, text);
                }

            }

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    _okButton.Click();
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    _window.Close();
                    break;
            }
        }
        #endregion
    }


    internal class PerformInvokePromptHandlePerformer : IPromptHandlePerformer
    {
        private AutomationElement _button;
        private AutomationElement _edit;

        public PerformInvokePromptHandlePerformer(AutomationElement button, AutomationElement edit)
        {
            _button = button;
            _edit = edit;
        }

        #region IPromptHandlePerformer Members
        public void Perform(string text)
        {
            Desktop desktop = new Desktop(Manager.Current);
            // Text is typed into whatever currently has focus, since no focus or activation step
            // precedes it; with a null button the text may be typed but nothing is invoked.
            if (text != null && !string.IsNullOrEmpty(text))
            {
                desktop.KeyBoard.TypeText(text);
            }
            if (_button == null) //user may have passed in null
                return;

            _button.PerformInvoke();
        }
        #endregion
    }

    internal class ChromePromptHandlePerformer : IPromptHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;

        public ChromePromptHandlePerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }

        #region IPromptHandlePerformer Members

        public void Perform(string text)
        {
            Desktop desktop = new Desktop(Manager.Current);
            // Only SetActive is used before typing; with null or empty text nothing is typed, so
            // Enter submits the box unchanged.
            _window.SetActive();
            _window.WaitForStable();

            if (!string.IsNullOrEmpty(text))
            {
                desktop.KeyBoard.TypeText(text);
            }

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    desktop.KeyBoard.KeyPress(Keys.Enter, 100);
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    desktop.KeyBoard.KeyPress(Keys.Escape, 100);
                    break;
            }
        }
        #endregion
    }

    internal class EdgeChromiumPromptHandlePerformer : IPromptHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;

        public EdgeChromiumPromptHandlePerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }

        #region IPromptHandlePerformer Members

        public void Perform(string text)
        {
            Desktop desktop = new Desktop(Manager.Current);
            // Same sequence as ChromePromptHandlePerformer: activate, wait, type the text if it is
            // non-empty, then Enter for OK and Escape for CANCEL or CLOSE.
            _window.SetActive();
            _window.WaitForStable();

            if (!string.IsNullOrEmpty(text))
            {
                desktop.KeyBoard.TypeText(text);
            }

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    desktop.KeyBoard.KeyPress(Keys.Enter, 100);
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    desktop.KeyBoard.KeyPress(Keys.Escape, 100);
                    break;
            }
        }
        #endregion
    }

    internal class SafariPromptHandlePerformer : IPromptHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;
        private AutomationElement _edit;

        public SafariPromptHandlePerformer(Window window, AutomationElement edit, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
            _edit = edit;
        }

        #region IPromptHandlePerformer Members

        public void Perform(string text)
        {
            Desktop desktop = new Desktop(Manager.Current);
            _window.SetFocus();
            _window.WaitForStable();

            // Press tab twice, there already is text in Safari and we need to get focus
            desktop.KeyBoard.KeyPress(Keys.Tab, 10);
            desktop.KeyBoard.KeyPress(Keys.Tab, 10);

            if (!string.IsNullOrEmpty(text))
            {
                // First cleanup the text since there is already some stuff in there
                desktop.KeyBoard.KeyDown(Keys.ControlKey);
                // Ctrl is held while A is pressed, selecting all existing contents so the typed
                // text replaces them; with empty text this whole block is skipped and the old
                // value remains.
                desktop.KeyBoard.KeyPress(Keys.A);
                desktop.KeyBoard.KeyUp(Keys.ControlKey);

                desktop.KeyBoard.TypeText(text, 10);
            }

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    // Tab moves focus from the edit box to the next control and Space presses it,
                    // so OK relies on that control following the edit box in tab order.
                    desktop.KeyBoard.KeyPress(Keys.Tab, 10);
                    desktop.KeyBoard.KeyPress(Keys.Space, 100);
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    _window.Close();
                    break;
            }
        }
        #endregion
    }

    internal class HeadlessPromptHandlePerformer : IPromptHandlePerformer
    {
        private DialogButton dismissButton;
        private Browser browser;

        public HeadlessPromptHandlePerformer(Browser browser, DialogButton dismissButton)
        {
            this.browser = browser;
            this.dismissButton = dismissButton;
        }

        public void Perform(string text)
        {
            BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.OpenedJSDialog, BrowserActionType.HandleDialog, null, null);

            switch (this.dismissButton)
            {
                case DialogButton.OK:
                    // The text is appended as a third field; string.Join writes a null element as
                    // empty, so OK with null text sends "Prompt-%$%-TS-%$%-accept-%$%-TS-%$%-"
                    // with an empty last field, while dismissing carries no text.
                    cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Prompt, "accept", text);
                    this.browser.ExecuteCommand(cmd);

                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Prompt, "dismiss");
                    this.browser.ExecuteCommand(cmd);

                    break;
            }
        }
    }
}
