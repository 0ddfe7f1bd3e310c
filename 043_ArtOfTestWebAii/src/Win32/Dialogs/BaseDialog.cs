using System;
using System.Threading;
using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchProviders;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// The base of the dialog handlers: the browser the dialog belongs to, the button that
    /// dismisses it, the custom handler, and the state and count of handling that
    /// WaitUntilHandled waits on.
    /// </summary>
    public abstract class BaseDialog : IDialog
    {
        private readonly Browser _parentBrowser;
        private readonly DialogButton _dismissButton;
        private int _handleCount;
        private int _expectedHandleCount;

        protected BaseDialog(Browser parentBrowser, DialogButton dismissButton)
        {
            _parentBrowser = parentBrowser;
            _dismissButton = dismissButton;
            CurrentState = DialogCurrentState.NotActive;
        }

        /// <summary>
        /// Raised when the monitor is about to handle the dialog, before the custom handler or the
        /// default handling runs.
        /// </summary>
        public event EventHandler BeforeHandle;

        public Browser ParentBrowser
        {
            get { return _parentBrowser; }
        }

        public DialogButton DismissButton
        {
            get { return _dismissButton; }
        }

        public Window Window { get; set; }

        /// <summary>
        /// The process of the application (not a browser) whose windows the dialog is looked for
        /// among; 0 when the dialog belongs to ParentBrowser.
        /// </summary>
        public int ParentProcessId { get; set; }

        public DialogHandlerDelegate HandlerDelegate { get; set; }

        public DialogCurrentState CurrentState { get; set; }

        public string ErrorText { get; set; }

        public int HandleCount
        {
            get { return _handleCount; }
            set { _handleCount = value; }
        }

        /// <summary>
        /// Recognises each browser's dialogs; set by the DialogMonitor when the dialog is added.
        /// </summary>
        public IDialogMatchProvider DialogMatchProvider { get; set; }

        public abstract bool IsDialogActive(WindowCollection dialogs);

        public abstract void Handle();

        /// <summary>
        /// Whether the element of the browser's UI-automation tree is this dialog.
        /// </summary>
        public virtual bool MatchesUIAutomationElement(AutomationElement element)
        {
            return false;
        }

        /// <summary>
        /// Whether a dialog the browser reports through its DevTools connection is this dialog.
        /// </summary>
        internal virtual bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            return false;
        }

        protected virtual void OnBeforeHandle(EventArgs e)
        {
            EventHandler handler = BeforeHandle;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Takes the window that a match found as this dialog's window.
        /// </summary>
        protected void SetDialogWindow(Window window)
        {
            Window = window;
        }

        /// <summary>
        /// Throws unless the browser is given and is not a native application (whose dialogs
        /// the handlers don't know).
        /// </summary>
        protected static void CheckParentBrowser(Browser parentBrowser)
        {
            if (parentBrowser == null)
            {
                throw new ArgumentNullException("parentBrowser");
            }
            if (parentBrowser.BrowserType == BrowserType.NativeApp)
            {
                throw new ArgumentException("Browser of unsupported type", "parentBrowser");
            }
        }

        /// <summary>
        /// Runs the custom handler when there is one (not for DevTools-managed browsers, whose
        /// dialog is answered by the performer and the handler marked InError), else the performer
        /// of the match; perform is null when no match chose a performer.
        /// </summary>
        protected void HandleWithPerformer(Action perform)
        {
            this.OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                if (this.ParentBrowser != null && this.ParentBrowser.IsCDPManaged)
                {
                    perform?.Invoke();
                    this.CurrentState = DialogCurrentState.InError;
                    this.ErrorText = "Custom dialog handlers are not supported by headless browsers.";
                    return;
                }
                HandlerDelegate(this);
            }
            else if (perform != null)
            {
                perform();
                this.CurrentState = DialogCurrentState.Handled;
            }
        }

        /// <summary>
        /// Internet Explorer's dialog by its caption, that of Firefox, Chrome, Edge (Chromium) and
        /// Safari by the dialog-match plug-in's TMatch; the dialog found becomes Window and then
        /// found makes its performer (told whether it is Internet Explorer's).
        /// </summary>
        protected bool IsDialogActiveByTitleOrMatch<TMatch>(WindowCollection dialogs, string ieTitle, Action<bool> found) where TMatch : class, IAutomationElementDialogMatch
        {
            switch (ParentBrowser.BrowserType)
            {
                case BrowserType.InternetExplorer:
                    if (IsDialogActiveByTitle(dialogs, ieTitle))
                    {
                        found(true);
                        return true;
                    }
                    break;

                case BrowserType.FireFox:
                case BrowserType.Chrome:
                case BrowserType.EdgeChromium:
                case BrowserType.Safari:
                    Window dialog = FindMatchingDialog<TMatch>(dialogs);
                    if (dialog != null)
                    {
                        Window = dialog;
                        found(false);
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// The first of the dialogs that the dialog-match plug-in takes for a TMatch by the rules
        /// of the parent browser, or null.
        /// </summary>
        private Window FindMatchingDialog<TMatch>(WindowCollection dialogs) where TMatch : class, IAutomationElementDialogMatch
        {
            // Safari's dialogs are matched with the rules of Edge.
            BrowserType matchType = ParentBrowser.BrowserType == BrowserType.Safari ? BrowserType.MicrosoftEdge : ParentBrowser.BrowserType;
            foreach (Window dialog in dialogs)
            {
                AutomationElement element = AutomationElement.FromHandle(dialog.Handle);
                TMatch match = this.DialogMatchProvider?.CreateDialogMatch<TMatch>(matchType, element);
                if (match != null && match.Success)
                {
                    return dialog;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches a window whose caption is the title; the first match becomes Window.
        /// </summary>
        protected bool IsDialogActiveByTitle(WindowCollection dialogs, string title)
        {
            foreach (Window window in dialogs)
            {
                if (window.Caption == title)
                {
                    Window = window;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches a window whose caption is the title (or only begins with it, without exact) and
        /// that holds a child window with the text content.
        /// </summary>
        protected bool IsDialogActiveByTitleAndTextContent(WindowCollection dialogs, string title, bool exact, string textContent)
        {
            foreach (Window window in dialogs)
            {
                string caption = window.Caption;
                if (caption == null || title == null)
                {
                    continue;
                }
                if (exact ? caption != title : !caption.StartsWith(title, StringComparison.Ordinal))
                {
                    continue;
                }
                if (string.IsNullOrEmpty(textContent))
                {
                    Window = window;
                    return true;
                }
                foreach (Window child in window.AllChildren)
                {
                    if (child.Caption != null && child.Caption.Contains(textContent))
                    {
                        Window = window;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Waits until the dialog was handled once more than when it was added to the monitor (or
        /// last waited on), for the manager's ExecuteCommandTimeout.
        /// </summary>
        public void WaitUntilHandled()
        {
            Manager manager = Manager.Current;
            WaitUntilHandled(manager != null ? manager.Settings.ExecuteCommandTimeout : 30000);
        }

        /// <summary>
        /// Waits until the dialog was handled once more (see WaitUntilHandled()), for at most
        /// timeout milliseconds; throws TimeoutException when it wasn't.
        /// </summary>
        public void WaitUntilHandled(int timeout)
        {
            WaitUntilHandled(_expectedHandleCount + 1, timeout);
        }

        /// <summary>
        /// Waits until HandleCount reaches handleCount, for at most timeout milliseconds.
        /// </summary>
        public void WaitUntilHandled(int handleCount, int timeout)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
            while (_handleCount < handleCount)
            {
                if (CurrentState == DialogCurrentState.InError)
                {
                    throw new InvalidOperationException(string.Format("Handling the dialog failed: {0}", ErrorText));
                }
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException(string.Format("Timed out waiting '{0}' msec. for the dialog to be handled.", timeout));
                }
                Thread.Sleep(50);
            }
            _expectedHandleCount = _handleCount;
        }

        /// <summary>
        /// Called by the monitor after Handle: a handled dialog counts once more.
        /// </summary>
        internal void OnHandled()
        {
            if (CurrentState == DialogCurrentState.Handled)
            {
                Interlocked.Increment(ref _handleCount);
            }
        }

        /// <summary>
        /// Starts a new wait from the current count (when the dialog is added to the monitor).
        /// </summary>
        internal void ResetWait()
        {
            _expectedHandleCount = _handleCount;
        }
    }
}
