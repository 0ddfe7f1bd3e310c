/*
 * Polls the active Firefox window every 300 ms and raises FFDialogDetected with the main window
 * element and the installed browser's version string when a dialog container seems to be present.
 * The version is read once at construction and passed to GenericFirefoxDialogMatch, which locates
 * the container. The timer is stopped during each check and restarted afterwards unless Dispose
 * has cleared it.
 */
using System;
using System.Windows.Automation;
using System.Windows.Threading;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.BrowserSpecialized.Firefox;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class FFDialogListener
    {
        DispatcherTimer _timer;
        readonly Version _browserVersion;
        private string _versionString;

        public event Action<AutomationElement, string> FFDialogDetected;

        public FFDialogListener(Dispatcher dispatcher)
        {
            _timer = new DispatcherTimer(DispatcherPriority.Normal, dispatcher);
            _timer.Tick += new EventHandler(PeriodicDialogCheck);
            _timer.Interval = TimeSpan.FromMilliseconds(300);
            _timer.Start();

            _versionString = FireFoxInstallation.GetExecutableData().OriginalVersionString;
            // Parsing needs a dotted numeric string; for example "45.0.2" gives Major 45, which
            // each tick compares with 25.
            _browserVersion = new Version(_versionString);
        }

        void PeriodicDialogCheck(object sender, EventArgs e)
        {
            _timer.Stop();

            try
            {
                IntPtr hWnd = ArtOfTest.WebAii.Core.Manager.Current.ActiveBrowser.Window.Handle;

                var strategy = new GenericFirefoxDialogMatch(hWnd, _browserVersion);
                AutomationElement dialog = strategy.ContainerElement;

                // From version 25 on, the container must have exactly three control children
                // before any further check; older versions skip this count.
                if (_browserVersion.Major >= 25)
                {
                    if (dialog.GetControlChildrenCount() != 3)
                    {
						_timer.Start();
						return;
					}
                }

				AutomationElement firstChild = dialog.GetControlFirstChild();
                AutomationElement nextSibling = firstChild.GetControlNextSibling();
				if (nextSibling == null)
                {
                    _timer.Start();
                    return;
                }

                // Detection needs the first child and its next sibling to be different elements;
                // exceptions from a missing child are swallowed by the catch below.
                bool success = (firstChild != nextSibling);

                if (success)
                {
                    AutomationElement mainWindow = AutomationElement.FromHandle(hWnd);

                    if (FFDialogDetected != null)
                        FFDialogDetected(mainWindow, _versionString);
                }
            }
            catch (Exception)
            { }

            // Always restarted unless disposed, so one failing check does not stop detection.
            if (_timer != null)
                _timer.Start();
        }

        public void Dispose()
        {
            // Clearing the field stops a running tick from restarting the timer.
            _timer.Stop();
            _timer = null;
        }
    }
}
