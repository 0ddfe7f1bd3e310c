/*
 * Runs tests against an in-process ASP.NET application instead of a real browser window.
 * NavigateTo hands a relative URL to the AspNetApplication, and RefreshDomTree rebuilds the DOM
 * from the last request URL and response body, so Find and the form helpers work on that markup.
 * When UI-less request viewing is enabled, an Internet Explorer instance is launched during
 * construction, and each refresh loads ViewSourceString into it for inspection. Operations that
 * need a rendered window throw UnsupportedBrowserOperationException, while history and wait
 * methods do nothing.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Exceptions;
using System.Drawing;
using System.Windows.Threading;
using ArtOfTest.WebAii.ActiveBrowsers;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using System.IO;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.ForTesting;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Keyboard;
using HParams = ArtOfTest.WebAii.ObjectModel.HTMLMessageParams;
using PParams = ArtOfTest.WebAii.ObjectModel.ProcessMessageParams;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common.ActiveBrowser;
using ArtOfTest.Shared.TestBase.ActiveBrowser;
using ArtOfTest.WebAii.BrowserSpecialized.Shared;
using ArtOfTest.WebAii.WebServers;
using ArtOfTest.WebAii.WebServers.AspNetHost;

namespace ArtOfTest.WebAii.BrowserSpecialized.AspNetHost
{
    public class AspNetHostBrowser : Browser
    {
        /// <summary>
        /// Application that serves every request. The constructor reuses AspNetApplication.Current
        /// when it is set and creates one from the manager settings otherwise.
        /// </summary>
        AspNetApplication _aspNetApplication;
        /// <summary>
        /// Set only when EnableUILessRequestViewing is on. RefreshDomTree touches it only under the
        /// same setting, so it stays null otherwise.
        /// </summary>
        Browser _debugBrowser;
        BrowserSpecialized.InternetExplorer.InternetExplorerActions _ieDebugActions;
        AspNetHostActions _hostActions;

        internal AspNetHostBrowser(string browserInstanceId, string version, Manager currentManager)
            : base(browserInstanceId, BrowserType.AspNetHost, version, currentManager, IntPtr.Zero, false, null, true, false, false)
        {
            if (AspNetApplication.Current == null)
            {
                _aspNetApplication = AspNetApplication.Create(currentManager.Settings);
            }
            else
            {
                _aspNetApplication = AspNetApplication.Current;
            }

            if (currentManager.Settings.Web.EnableUILessRequestViewing)
            {
                // launch an internet exlporer browser to use as debug browser
                currentManager.LaunchNewBrowser(BrowserType.InternetExplorer, true);
                // The newly launched IE is taken from ActiveBrowser and then removed from the
                // manager by its ClientId, so only this host browser keeps a reference to it as a
                // viewer.
                _debugBrowser = currentManager.ActiveBrowser;
                currentManager.RemoveBrowser(_debugBrowser.ClientId);
                _ieDebugActions = (BrowserSpecialized.InternetExplorer.InternetExplorerActions)_debugBrowser.Actions;
            }

            // Actions comes from the base class. The cast expects an AspNetHostActions, which
            // PerformCustomPostAction then uses.
            _hostActions = (AspNetHostActions)Actions;
        }

        public AspNetApplication AspNetAppInstance
        {
            get
            {
                return _aspNetApplication;
            }
        }

        /// <summary>
        /// Reads the status of the most recent response held by the application.
        /// </summary>
        public int Status
        {
            get
            {
                return _aspNetApplication.LastResponse.Status;
            }
        }

        public AspNetForm GetForm()
        {
            // Only the first form element in the DOM is considered, and a page without one yields
            // null.
            ArtOfTest.WebAii.ObjectModel.Element form = this.Find.ByTagIndex("form", 0);
            if (form == null)
            {
                return null;
            }
            // The returned form is tied to the file path of the last request.
            return new AspNetForm(_aspNetApplication.LastRequest.FilePath, form);
        }

        public void PerformCustomPostAction(AspNetForm form)
        {
            _hostActions.DoAction(form);
        }

        public override bool RefreshDomTree()
        {
            // UpdateDomTree takes a single string: the request URL, then the @@URL@@ marker, then
            // the HTML body of the last response.
            bool ret = UpdateDomTree(_aspNetApplication.LastRequest.FullRequestUrl + "@@URL@@" + _aspNetApplication.LastResponse.BodyAsString);

            if (Manager.Settings.Web.EnableUILessRequestViewing)
            {
                // Refresh the debug IE, then load ViewSourceString of the rebuilt DOM into it.
                _debugBrowser.Refresh();
                _ieDebugActions.LoadString(ViewSourceString);
            }
            return ret;
        }

        public override void Close(int waitToCloseTimeout)
        {
            // The timeout is ignored. Closing ends the static AspNetApplication rather than
            // closing a window.
            AspNetApplication.End();
        }

        #region Actions

        /// <summary>
        /// Perform GET request based on the uri passed in.
        /// </summary>
        /// <param name="uri">Uri to navigate to. Must be relative (request too the server).</param>
        /// <param name="useDecodeUri">Deprecated. Kept for backward compatibility.</param>
        public override void NavigateTo(System.Uri uri, bool useDecodeUri = true)
        {
            if (uri.IsAbsoluteUri)
            {
                throw new UriFormatException(
                    String.Format("When using AspNetHost, please make sure you are using relative urls. (i.e. ~/default.aspx). Unable to use passed in url '{0}'", uri.OriginalString));
            }
            _aspNetApplication.ProcessRequest(uri.OriginalString);
            // The DOM is rebuilt right after the request so that Find sees the new response.
            RefreshDomTree();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Always reports ready, and WaitUntilReady below is likewise a no-op.
        /// </summary>
        public override bool IsReady()
        {
            return true;
        }

        /// <summary>
        /// Returns a bool representing the status of the AspNetHost web server
        /// </summary>
        public override bool IsConnected
        {
            get 
            {
                // Connected only means an application instance has been assigned, which the
                // constructor does in both of its branches.
                if (_aspNetApplication != null)
                {
                    return true;
                }

                return false;
            }
        }

        internal override bool IsUsable
        {
            get
            {
                return IsConnected;
            }
        }
        #endregion

        /// <summary>
        /// Scrolling, resizing, window access and raw commands each throw, because this browser
        /// type has no rendered window.
        /// </summary>
        public override void ScrollBy(int x, int y)
        {
            throw new Exceptions.UnsupportedBrowserOperationException(this.BrowserType, "ScrollBy");
        }
        public override void ResizeContent(Rectangle rectangle)
        {
            throw new Exceptions.UnsupportedBrowserOperationException(this.BrowserType, "ResizeContent");
        }
        public override bool ContainsRectangle(Rectangle rectangle)
        {
            throw new Exceptions.UnsupportedBrowserOperationException(this.BrowserType, "ContainsRectangle");
        }
        public override Window ContentWindow
        {
            get
            {
                throw new Exceptions.UnsupportedBrowserOperationException(this.BrowserType, "ContentWindow");
            }
        }

        public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            throw new UnsupportedBrowserOperationException(this.BrowserType, "ExecuteCommand");
        }

        public override Window Window { get { throw new Exceptions.UnsupportedBrowserOperationException(this.BrowserType, "Window"); } }

        #region KILLING METHODS
        /// <summary>
        /// History and loading controls are empty overrides, so calls from shared test code succeed
        /// without effect. RefreshDomTree, not Refresh, re-reads the last response.
        /// </summary>
        public override void Refresh() { }
        public override void GoBack() { }
        public override void GoForward() { }
        public override void WaitUntilReady() { }

        public override void Stop() { }

        #endregion
    }
}
