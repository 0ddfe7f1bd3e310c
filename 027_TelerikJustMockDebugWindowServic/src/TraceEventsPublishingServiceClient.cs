/*
 * Sends trace messages to the remote service through a proxy built from the address.
 */
using System;
using System.ServiceModel;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.DebugWindow.Service.Proxy;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class TraceEventsPublishingServiceClient : PublishingServiceClientBase<TraceEventsPublishingServiceProxy>
    {
        public TraceEventsPublishingServiceClient(string remoteAddress)
            : base(
                    remoteAddress,
                    (binding, endpointAddress) => new TraceEventsPublishingServiceProxy(binding, endpointAddress))
        { }

        public void TraceMessage(string messageText)
        {
            try
            {
                // On a SystemException the proxy is aborted and the error is rethrown. Nothing
                // here rebuilds the proxy, so later messages through this client fail too.
                this.proxy.TraceMessage(messageText);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }
    }
}
