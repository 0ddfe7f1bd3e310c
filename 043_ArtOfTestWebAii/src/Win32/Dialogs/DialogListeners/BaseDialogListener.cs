using System;
using System.Windows.Threading;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs.DialogListeners
{
    /// <summary>
    /// Looks for a dialog of one browser on every tick of a timer that runs on the given
    /// dispatcher; a found DevTools-reported dialog is raised through CDPDialogDetected.
    /// </summary>
    internal abstract class BaseDialogListener : IDisposable
    {
        private readonly BrowserType _targetBrowserType;
        private readonly Window _targetWindow;
        private readonly Browser _targetBrowser;
        private DispatcherTimer _timer;

        protected BaseDialogListener(BrowserType targetBrowserType, Window targetWindow, Dispatcher dispatcher, Browser targetBrowser)
        {
            _targetBrowserType = targetBrowserType;
            _targetWindow = targetWindow;
            _targetBrowser = targetBrowser;

            // Ticks run on the dispatcher's thread, which must be pumping for checks to happen.
            _timer = new DispatcherTimer(DispatcherPriority.Normal, dispatcher);
            _timer.Tick += new EventHandler(PeriodicDialogCheck);
            _timer.Interval = TimeSpan.FromMilliseconds(300);
            _timer.Start();
        }

        /// <summary>
        /// A dialog that the browser reported through its DevTools connection.
        /// </summary>
        public event Action<CDPDialogType, Browser> CDPDialogDetected;

        public BrowserType TargetBrowserType
        {
            get { return _targetBrowserType; }
        }

        public Window TargetWindow
        {
            get { return _targetWindow; }
        }

        public Browser TargetBrowser
        {
            get { return _targetBrowser; }
        }

        /// <summary>
        /// Whether the listener asks the browser's DevTools connection rather than the window tree.
        /// </summary>
        public virtual bool IsCDPManaged
        {
            get { return false; }
        }

        protected DispatcherTimer DialogMonitorTimer
        {
            get { return _timer; }
        }

        protected abstract void PeriodicDialogCheck(object sender, EventArgs e);

        protected void OnCDPDialogDetected(CDPDialogType dialogType, Browser browser)
        {
            Action<CDPDialogType, Browser> handler = CDPDialogDetected;
            if (handler != null)
            {
                handler(dialogType, browser);
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Tick -= new EventHandler(PeriodicDialogCheck);
        }
    }
}
