/*
 * Publisher proxy that sends trace message text to the remote trace events service over the given
 * binding and address.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Telerik.JustMock.DebugWindow.Service.Model;

    public class TraceEventsPublishingServiceProxy : PublishingServiceProxyBase<ITraceEventsPublishingService>
    {
        public TraceEventsPublishingServiceProxy(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }

        public void TraceMessage(string messageText)
        {
            // The text is forwarded as-is, and the channel is opened on first use.
            this.Channel.TraceMessage(messageText);
        }
    }
}
