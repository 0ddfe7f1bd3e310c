using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdgeChromium;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace Telerik.TestingFramework.CDP
{
    /// <summary>
    /// A tab of a DevTools-managed browser as the framework sees it (created for the framework
    /// by AssemblyLoader.CreateHeadlessBrowser when the tab connects): its commands travel through
    /// the execution mediator to the tab's browser session and are answered there.
    /// </summary>
    internal class HeadlessBrowser : Browser
    {
        public HeadlessBrowser(ClientConnectParams clientParams, Manager manager)
            : base(clientParams.ClientId, (BrowserType)(int)clientParams.BrowserType, clientParams.Version, manager,
                   clientParams.Hwnd, false, null, clientParams.IsUILess, clientParams.IsDialog, true)
        {
        }

        public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            int timeout = this.Manager == null ? 60000 : this.Manager.Settings.ExecuteCommandTimeout;
            BrowserCommand response = ExecutionMediator.Instance.SendCommand(this.ClientId, request, timeout);
            this.CompleteCommand(performDomRefresh, waitUntilReady);
            return response;
        }

        /// <summary>
        /// Closing the main tab ends the browser session; the close returns once it has ended.
        /// </summary>
        public override void Close(int waitToCloseTimeout)
        {
            bool wasClosed = this.IsClosed;
            base.Close(waitToCloseTimeout);
            if (!wasClosed)
            {
                ExecutionMediator.Instance.WaitForSessionEnd(this.ClientId, waitToCloseTimeout);
            }
        }

        protected internal override Actions CreateActions()
        {
            if (this.BrowserType == BrowserType.EdgeChromiumHeadless)
            {
                return new EdgeChromiumHeadlessActions(this);
            }

            return new ChromeHeadlessActions(this);
        }
    }
}
