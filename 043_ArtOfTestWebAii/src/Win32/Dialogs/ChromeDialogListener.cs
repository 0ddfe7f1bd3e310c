/*
 * Polls the active browser's main window every 300 ms on the given dispatcher and raises
 * ChromeDialogDetected with the element taken to be a dialog. Each tick stops the timer, inspects
 * the UI Automation tree, and then restarts the timer unless Dispose has cleared it, so ticks
 * never overlap. The candidate is a Pane found under the child window named "Google Chrome".
 * Otherwise it is the last Custom child of the main window, used only when the window has at least
 * two Custom children.
 */
using System;
using System.Windows.Automation;
using System.Windows.Threading;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class ChromeDialogListener
    {
        DispatcherTimer _timer;

        public ChromeDialogListener(Dispatcher dispatcher)
        {
            _timer = new DispatcherTimer(DispatcherPriority.Normal, dispatcher);
            _timer.Tick += new EventHandler(PeriodicDialogCheck);
            _timer.Interval = TimeSpan.FromMilliseconds(300);
            _timer.Start();
        }

        public event Action<AutomationElement> ChromeDialogDetected;

        void PeriodicDialogCheck(object sender, EventArgs e)
        {
            // Stopping first keeps another tick from firing while this slow automation query is
            // still running.
            _timer.Stop();

            try
            {
                IntPtr hWnd = ArtOfTest.WebAii.Core.Manager.Current.ActiveBrowser.Window.Handle;

                AutomationElement mainWindow = AutomationElement.FromHandle(hWnd);

                var downloadInProgressPane = GetDownloadInProgressPane(mainWindow);

                int numberOfMainWindowChildCustom = mainWindow.FindAll(TreeScope.Children,
                    new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom)).Count;

                // With fewer than two Custom children and no pane there is nothing to report; this
                // early return restarts the timer itself.
                if (numberOfMainWindowChildCustom < 2 && downloadInProgressPane == null)
                {
                    _timer.Start();
                    return;
                }

                AutomationElement dialog = null;
                // The pane takes priority over the Custom-child search.
                if (downloadInProgressPane != null)
                    dialog = downloadInProgressPane;
                else
                    dialog = mainWindow.GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);

                if (dialog == null)
                {
                    _timer.Start();
                    return;
                }

                if (ChromeDialogDetected != null)
                    ChromeDialogDetected(dialog);
            }
            catch (Exception)
            { }

            // Restarting on every path, unless disposed, keeps polling alive after errors, such as no
            // active browser yet.
            if (_timer != null)
                _timer.Start();
        }

        public void Dispose()
        {
            // Clearing the field tells a tick that is already running not to restart the timer.
            _timer.Stop();
            _timer = null;
        }

        private AutomationElement GetDownloadInProgressPane(AutomationElement mainWindow)
        {
            // Follows the first child with exactly this name, then its last child, then that
            // element's last child, which must be a Pane; any missing step returns null.
            var chromeChildWindow = mainWindow.GetControlFirstChild(ch => ch.Current.Name == "Google Chrome");
            if (chromeChildWindow == null)
                return null;

            var chromeChildWindowLastChild = chromeChildWindow.GetControlLastChild();
            if (chromeChildWindowLastChild == null)
                return null;

            var pane = chromeChildWindowLastChild.GetControlLastChild();
            if (pane == null || pane.Current.ControlType != ControlType.Pane)
                return null;

            return pane;
        }
    }
}
