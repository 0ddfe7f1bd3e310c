using System;
using System.Drawing;
using System.Linq;
using ArtOfTest.WebAii.Headless;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Real user input for a test: the Mouse and the KeyBoard, sent to the desktop, or, while the
    /// active browser is driven through the DevTools protocol, to that browser (Headless, whose
    /// input classes read LastActiveCDPManagedBrowser and the checks below).
    /// </summary>
    public class Desktop : IDisposable
    {
        private readonly Manager _manager;
        private readonly Mouse _mouse;
        private readonly KeyBoard _keyBoard;
        private readonly Mouse _headlessMouse;
        private readonly KeyBoard _headlessKeyBoard;

        internal Desktop(Manager manager)
        {
            _manager = manager;
            _mouse = new Mouse(this);
            _keyBoard = new KeyBoard(this);
            _headlessMouse = new HeadlessMouse(this);
            _headlessKeyBoard = new HeadlessKeyboard(this);
        }

        public Manager Manager
        {
            get { return _manager; }
        }

        public Mouse Mouse
        {
            get { return IsHeadless ? _headlessMouse : _mouse; }
        }

        public KeyBoard KeyBoard
        {
            get { return IsHeadless ? _headlessKeyBoard : _keyBoard; }
        }

        /// <summary>
        /// The input of a DevTools-managed (headless) active browser goes to that browser.
        /// </summary>
        private bool IsHeadless
        {
            get
            {
                Browser active = _manager.ActiveBrowser;
                return active != null && active.IsCDPManaged;
            }
        }

        /// <summary>
        /// A desktop holds no window or hook of its own: disposing it (at the end of a using block
        /// of the dialog performers) lets go of its annotator.
        /// </summary>
        public void Dispose()
        {
            _annotator = null;
        }

        /// <summary>
        /// Marks the steps run on the desktop (made on first use).
        /// </summary>
        public Annotator Annotator
        {
            get { return _annotator ?? (_annotator = new Annotator(_manager)); }
        }
        private Annotator _annotator;

        /// <summary>
        /// Tells the desktop that a mouse action sent outside it (a drag made of separate presses
        /// and moves) ended at the point: a point outside the driven browser's content is refused,
        /// and the DOM is read again when the active browser refreshes automatically.
        /// </summary>
        public void NotifyMouseAction(Point point)
        {
            ValidateMouseLocationIfNeeded(point);
            AutoRefreshDomIfNeeded();
        }

        /// <summary>
        /// The active browser when it is DevTools-managed, else the last such browser connected.
        /// </summary>
        internal Browser LastActiveCDPManagedBrowser
        {
            get
            {
                Browser active = _manager.ActiveBrowser;
                if (active != null && active.IsCDPManaged)
                {
                    return active;
                }
                return _manager.Browsers.LastOrDefault(b => b.IsCDPManaged);
            }
        }

        /// <summary>
        /// Input can only go where a browser is connected: false when the DevTools-managed
        /// browser is gone.
        /// </summary>
        internal bool EnsureBrowserOnFocusIfPossible()
        {
            Browser browser = LastActiveCDPManagedBrowser;
            return browser == null || browser.IsConnected;
        }

        /// <summary>
        /// A point outside the content of the browser being driven is refused.
        /// </summary>
        internal void ValidateMouseLocationIfNeeded(Point point)
        {
            Browser browser = LastActiveCDPManagedBrowser;
            if (browser != null && (point.X < 0 || point.Y < 0))
            {
                throw new ArgumentOutOfRangeException("point", point, "The mouse location is outside the browser content.");
            }
        }

        /// <summary>
        /// Reads the DOM again after input when the active browser refreshes automatically.
        /// </summary>
        internal void AutoRefreshDomIfNeeded()
        {
            Browser browser = _manager.ActiveBrowser;
            if (browser != null && browser.AutoDomRefresh)
            {
                browser.RefreshDomTree();
            }
        }
    }
}
