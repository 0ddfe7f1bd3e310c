/*
 * Receives trace messages from the service and raises TraceEvent for each one, with this client as
 * sender. The base creates the handler and the proxy, and the handler's owner is set right after
 * so that callbacks can reach the event.
 */
using System;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.DebugWindow.Service.Proxy;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class TraceEventsSubscriptionServiceClient : SubscriptionServiceClientBase<TraceEventsSubscriptionServiceProxy>
    {
        public TraceEventsSubscriptionServiceClient(string remoteAddress)
            : base(
                    remoteAddress,
                    () => new Handler(),
                    (context, binding, endpointAddress)
                        => new TraceEventsSubscriptionServiceProxy(context, binding, endpointAddress))
        {
            GetCallbackHandler<Handler>().EventOwner = this;
        }

        public event EventHandler<TraceEventArgs> TraceEvent;

        private class Handler : CallbackInterfaceHandlerBase<TraceEventsSubscriptionServiceClient>, ITraceEvents
        {
            /// <summary>
            /// Each subscriber runs separately, and one that throws does not stop the others.
            /// </summary>
            public void OnTraceMessage(string messageText)
            {
                this.InvokeEventDelegates(
                    EventOwner.TraceEvent,
                    new TraceEventArgs(messageText));
            }
        }
    }
}
