/*
 * Watches the back, forward, refresh, stop and address-bar parts of a bound Internet Explorer
 * window and turns user input on them into navigation events. Bind stores the window and runs
 * Initialize, which caches UI Automation elements for the four buttons and finds the native child
 * windows that hold them. Initialize subscribes to the owner FloatingRecorder's mouse and key
 * events for each window it found and passes all three windows to BindHooks. A click is matched to
 * a button by hit-testing the click point against the cached elements. Matching clicks raise
 * events on thread-pool threads, and Return in the address bar raises NavigateTo with the typed
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ArtOfTest.WebAii.Win32.Dom;
using ArtOfTest.WebAii.Win32.Win;
using ArtOfTest.iWebAii.Win32;
using ArtOfTest.WebAii.Win32;
using System.Windows.Automation;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Win32.Input;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Translators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Focus;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Action;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Verify;
using ArtOfTest.WebAii.Design.ControlWrappers.QueryResultViewer;
using ArtOfTest.WebAii.Search;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.UI.RecordingSurface.CaptionPickers;
using ArtOfTest.WebAii.Design.ProjectModel;
using MSG = System.Windows.Forms;
using A32 = ArtOfTest.iWebAii.Win32;
using Window = ArtOfTest.WebAii.Win32.Window;
using Point = System.Drawing.Point;


namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class FloatingIENavigation : IBrowserNavigation
    {
        #region Fields
        IRecorderHost _host;
        /// <summary>
        /// Owner recorder whose hook events feed the handlers below; it also receives the found
        /// windows through BindHooks.
        /// </summary>
        FloatingRecorder _floatingRecorder;
        bool _enabled;
        string _currentUrl;

        /// <summary>
        /// Window given to Bind; the other three are children located under it by Initialize and
        /// stay null when not found.
        /// </summary>
        Window _ieWindow;
        Window _navigationButtons;
        Window _refreshStopButtons;
        Window _urlBar;

        /// <summary>
        /// Cached by Initialize and compared against AutomationElement.FromPoint results; a null
        /// entry means that button never matches.
        /// </summary>
        AutomationElement _backButtonAuto;
        AutomationElement _forwardButtonAuto;
        AutomationElement _refreshButtonAuto;
        AutomationElement _stopButtonAuto;
        #endregion

        #region NavigateTo
        /// <summary>
        /// NavigateTo, GoBack, GoFoward, RefreshBrowser and NavigateStop are the events this class
        /// raises from its hook handlers.
        /// </summary>
        public event System.EventHandler<NavigateToEventArgs> NavigateTo;
        #endregion

        #region GoBack
        public event System.EventHandler<System.EventArgs> GoBack;
        #endregion

        #region GoFoward
        public event System.EventHandler<System.EventArgs> GoFoward;
        #endregion

        #region RefreshBrowser
        public event System.EventHandler<System.EventArgs> RefreshBrowser;
        #endregion

        #region ToggleHighlightElement
        public event System.EventHandler<HighlightEventArgs> ToggleHighlightElement;
        #endregion

        #region ShowUserSettingsConfig
        public event System.EventHandler<System.EventArgs> ShowUserSettingsConfig;
        #endregion

        #region NavigateStop
        public event System.EventHandler<System.EventArgs> NavigateStop;
        #endregion

        #region RecordDialogHandler
        public event System.EventHandler<GenericEventArgs<DialogType>> RecordDialogHandler;
        #endregion

        #region ToggleRecording
        public event System.EventHandler<GenericEventArgs<bool>> ToggleRecording;
        #endregion

        #region NewBrowserInstance
        public event System.EventHandler<NewHtmlPopEventArgs> NewBrowserInstance;
        #endregion

        /// <summary>
        /// Only stores its arguments; nothing is looked up until Bind is called.
        /// </summary>
        public FloatingIENavigation(IRecorderHost host, FloatingRecorder ownerRecorder)
        {
            _host = host;
            _floatingRecorder = ownerRecorder;
        }

        /// <summary>
        /// Must run before any hook events can be handled. Each call reruns Initialize, which adds
        /// its handlers to the recorder again, so two calls make each input raise its event twice.
        /// </summary>
        public void Bind(Window IEWindow)
        {
            _ieWindow = IEWindow;

            Initialize();
        }

        public void UnBind()
        {
        }

        #region DoToggleRecording
        public void DoToggleRecording(bool turnOn)
        {
            // The floating recorder does not support recording
        }
        #endregion

        #region DoToggleHighlighting
        public void DoToggleHighlighting(bool turnOn)
        {
            // The floating recorder does not support highlighting
        }
        #endregion

        #region Enabled
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
        #endregion

        #region ClearUrls
        public void ClearUrls()
        {
            // The floating recorder does not support synchronizing the node explorer tree
        }
        #endregion

        #region CurrentUrl
        /// <summary>
        /// Plain stored value that the address-bar handler does not update; EarlyUrl reads the
        /// bar's text directly.
        /// </summary>
        public string CurrentUrl
        {
            get
            {
                return _currentUrl;
            }
            set
            {
                _currentUrl = value;
            }
        }
        #endregion

        #region AddProjectUrls
        public void AddProjectUrls(List<Uri> urls)
        {
            // The floating recorder does not support synchronizing the node explorer tree
        }
        #endregion

        #region EarlyUrl
        /// <summary>
        /// Returns the address bar's current caption, or null when Initialize found no Edit child
        /// under the address band.
        /// </summary>
        internal string EarlyUrl
        {
            get
            {
                if (_urlBar != null)
                    return _urlBar.Caption;
                else
                    return null;
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Makes two independent passes: one through UI Automation for the button elements and one
        /// through native child windows for hook targets. Either can fail on its own without
        /// stopping the other.
        /// </summary>
        private void Initialize()
        {
            // Find the IE Navigation Buttons
            AutomationElement ieAuto = AutomationElement.FromHandle(_ieWindow.Handle);
            if (ieAuto != null)
            {
                PropertyCondition controlIdCondition;
                // The automation id of the child that holds the navigation buttons depends on the
                // IsIE8 result; the two id values are used as given.
                if (InternetExplorerActions.IsIE8())
                {
                    controlIdCondition = new PropertyCondition(
                        AutomationElement.AutomationIdProperty,
                        "40966");
                }
                else
                {
                    controlIdCondition = new PropertyCondition(
                        AutomationElement.AutomationIdProperty,
                        "40965");
                }

                // In this control, buttons are arranged in the following order:
                // Back, Forward, Refresh (F5), Stop (Esc). 
                AutomationElement elementControl = ieAuto.FindFirst(TreeScope.Children, controlIdCondition);
                // When the container is missing, all four cached elements stay null, so the
                // PointIn checks return false and clicks raise nothing.
                if (elementControl != null)
                {
                    // FindFirst needs an exact match on the accessible name and returns null when
                    // no descendant has it.
                    _backButtonAuto = elementControl.FindFirst(TreeScope.Descendants,
                        new PropertyCondition(AutomationElement.NameProperty, "Back"));
                    _forwardButtonAuto = elementControl.FindFirst(TreeScope.Descendants,
                        new PropertyCondition(AutomationElement.NameProperty, "Forward"));
                    _refreshButtonAuto = elementControl.FindFirst(TreeScope.Descendants,
                        new PropertyCondition(AutomationElement.NameProperty, "Refresh (F5)"));
                    _stopButtonAuto = elementControl.FindFirst(TreeScope.Descendants,
                        new PropertyCondition(AutomationElement.NameProperty, "Stop (Esc)"));
                }
            }

            // Find the IE Navigation Buttons windows
            foreach (Window IEwindow in _ieWindow.AllChildren)
            {
                // Look for the stop/refresh reference
                // This is the 'Page Control' window that holds the refresh and stop buttons.
                if (IEwindow.Caption.Equals("Page Control"))
                {
                    // Each match overwrites the earlier one, so the last matching child in
                    // AllChildren wins; the same holds for the TravelBand branch.
                    _refreshStopButtons = IEwindow;
                }
                // Next is the generic group that holds the back and foreward buttons
                else if (IEwindow.ClassName.Equals("TravelBand"))
                {
                    // The first child of TravelBand is taken as the window whose rectangle and
                    // hook cover the back and forward buttons.
                    _navigationButtons = IEwindow.AllChildren[0];
                }
                // Next is the Address Bar Root which holds the URL Text box. When the user hits 'Return' we want to take that as the cue
                // to ask our RecordingSurface for the new URL
                else if (IEwindow.ClassName.Equals("Address Band Root"))
                {
                    // Stops at the first Edit child of this band, which becomes the URL text box.
                    for (int child = 0; child < IEwindow.AllChildren.Count; child++)
                    {
                        if (IEwindow.AllChildren[child].ClassName == "Edit")
                        {
                            _urlBar = IEwindow.AllChildren[child];
                            break;
                        }
                    }
                }
            }

            // Handlers are attached only when their window was found, so each handler can read its
            // window field without a null check.
            if (_navigationButtons != null)
            {
                _floatingRecorder.IENavBarButtonDown += new MSG.MouseEventHandler(_floatingRecorder_IENavBarButtonDown);
            }

            if (_refreshStopButtons != null)
            {
                _floatingRecorder.IEStopRefreshMouseDown += new MSG.MouseEventHandler(_floatingRecorder_IEStopRefreshMouseDown);
            }

            // The URL bar
            if (_urlBar != null)
            {
                _floatingRecorder.IEUrlBarKeyDown += new MSG.KeyEventHandler(_floatingRecorder_IEUrlBarKeyDown);
            }

            // Gets all three windows even when some are null; the recorder decides what to hook
            // from them.
            _floatingRecorder.BindHooks(_navigationButtons, _refreshStopButtons, _urlBar);
        }
        #endregion

        #region _floatingRecorder_IEUrlBarKeyDown
        void _floatingRecorder_IEUrlBarKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers navigation. The URL is the Edit's caption when the key is
            // pressed; false is passed as the second argument.
            if (e.KeyCode == Keys.Return)
            {
                if (NavigateTo != null)
                    NavigateTo(this, new NavigateToEventArgs(_urlBar.Caption, false));
            }
        }
        #endregion

        #region _floatingRecorder_IEStopRefreshMouseDown
        void _floatingRecorder_IEStopRefreshMouseDown(object sender, MouseEventArgs e)
        {
            // The click location goes to AutomationElement.FromPoint through the PointIn checks.
            Point p = e.Location;
            System.Drawing.Rectangle rect = _refreshStopButtons.Rectangle;

            // Refresh is tested before Stop. A point over neither button raises nothing.
            if (PointInRefreshButton(ref p, ref rect))
            {
                // Raised asynchronously so the hook callback returns without waiting on
                // subscribers. Each subscriber is started through its own BeginInvoke call.
                RaiseAsync(RefreshBrowser, EventArgs.Empty);
                return;
            }
            else if (PointInStopButton(ref p, ref rect))
            {
                RaiseAsync(NavigateStop, EventArgs.Empty);
                return;
            }
        }
        #endregion

        #region RaiseAsync
        /// <summary>
        /// Starts each subscriber separately with BeginInvoke and no callback, so the hook handler
        /// returns at once and never waits for a result. A null handler means there are no
        /// subscribers.
        /// </summary>
        private void RaiseAsync(System.EventHandler<System.EventArgs> handler, System.EventArgs args)
        {
            if (handler == null)
                return;
            // GetInvocationList is needed because BeginInvoke works only on a delegate with a
            // single target.
            foreach (System.EventHandler<System.EventArgs> single in handler.GetInvocationList())
                single.BeginInvoke(this, args, null, null);
        }
        #endregion

        #region _floatingRecorder_IENavBarButtonDown
        void _floatingRecorder_IENavBarButtonDown(object sender, MouseEventArgs e)
        {
            Point p = e.Location;
            System.Drawing.Rectangle rect = _navigationButtons.Rectangle;

            // GenericEventArgs<bool>(false) is passed through the EventArgs-typed parameter, so
            // subscribers get it typed as EventArgs.
            if (PointInBackButton(ref p, ref rect))
            {
                RaiseAsync(GoBack, new GenericEventArgs<bool>(false));
                return;
            }
            else if (PointInForwardButton(ref p, ref rect))
            {
                RaiseAsync(GoFoward, new GenericEventArgs<bool>(false));
                return;
            }
        }
        #endregion

        #region PointInBackButton
        bool PointInBackButton(ref Point p, ref System.Drawing.Rectangle buttonsRect)
        {
            // AutomationElement overloads ==, so this compares the UI element under the point with
            // the cached button, not object references.
            return _backButtonAuto != null
            && _backButtonAuto == AutomationElement.FromPoint(new System.Windows.Point(p.X, p.Y));
        }
        #endregion

        #region PointInForwardButton
        bool PointInForwardButton(ref Point p, ref System.Drawing.Rectangle buttonsRect)
        {
            return _forwardButtonAuto != null
                && _forwardButtonAuto == AutomationElement.FromPoint(new System.Windows.Point(p.X, p.Y));
        }
        #endregion

        #region PointInRefreshButton
        bool PointInRefreshButton(ref Point p, ref System.Drawing.Rectangle buttonsRect)
        {
            return _refreshButtonAuto != null
                && _refreshButtonAuto == AutomationElement.FromPoint(new System.Windows.Point(p.X, p.Y));
        }
        #endregion

        #region PointInStopButton
        bool PointInStopButton(ref Point p, ref System.Drawing.Rectangle buttonsRect)
        {
            return _stopButtonAuto != null
                && _stopButtonAuto == AutomationElement.FromPoint(new System.Windows.Point(p.X, p.Y));
        }
        #endregion

        #region PointFromMessage
        /// <summary>
        /// Convert the LParam of the message as a point location.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        static Point PointFromMessage(MSG.Message message)
        {
            // Point(int) takes X from the low 16 bits and Y from the high 16 bits; for example,
            // 0x00C80064 gives X=100, Y=200.
            return new Point(message.LParam.ToInt32());
        }
        #endregion


    }
}
