/*
 * Receives repository and mock callbacks from the service and raises them as events on this
 * client. The base creates a private handler before the proxy and passes it to the proxy as the
 * callback target. For each callback the handler builds the matching event data and raises the
 * owner's event. The same handler is reused whenever the base rebuilds the proxy, so subscribers
 * to these events stay attached through recovery.
 */
using System;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.DebugWindow.Service.Proxy;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class MockRepositorySubscriptionServiceClient
        : SubscriptionServiceClientBase<MockRepositorySubscriptionServiceProxy>
    {
        public MockRepositorySubscriptionServiceClient(string remoteAddress)
            : base(
                remoteAddress,
                () => new Handler(),
                (context, binding, endpointAddress)
                    => new MockRepositorySubscriptionServiceProxy(context, binding, endpointAddress))
        {
            // EventOwner has to point at this client before any callback is handled, because every
            // handler method reaches the events through it.
            GetCallbackHandler<Handler>().EventOwner = this;
        }

        public event EventHandler<RepositoryCreatedEventArgs> RepositoryCreatedEvent;

        public event EventHandler<RepositoryRetiredEventArgs> RepositoryRetiredEvent;

        public event EventHandler<MockCreatedEventArgs> MockCreatedEvent;

        public event EventHandler<MockInvokedEventArgs> MockInvokedEvent;

        public event EventHandler<MockUpdatedEventArgs> MockUpdatedEvent;

        /// <summary>
        /// Each method reads the event's delegate at the moment the callback arrives, so
        /// subscribers added after construction are seen. Handlers run on whichever thread delivers
        /// the callback.
        /// </summary>
        private class Handler : CallbackInterfaceHandlerBase<MockRepositorySubscriptionServiceClient>, IMockRepositoryEvents
        {
            public void OnMockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
            {
                // The event data is built even when the event has no subscribers.
                this.InvokeEventDelegates(
                    this.EventOwner.MockCreatedEvent,
                    new MockCreatedEventArgs(repositoryId, repositoryPath, mock, argumentMatchers));
            }

            public void OnMockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
            {
                InvokeEventDelegates(
                    this.EventOwner.MockInvokedEvent,
                    new MockInvokedEventArgs(repositoryId, repositoryPath, mock, invocation));
            }

            public void OnMockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
            {
                InvokeEventDelegates(
                    this.EventOwner.MockUpdatedEvent,
                    new MockUpdatedEventArgs(repositoryId, repositoryPath, mock, argumentMatchers));
            }

            public void OnRepositoryCreated(int reposiroryId, string repositoryPath, MethodMock methodInfo)
            {
                InvokeEventDelegates(
                    this.EventOwner.RepositoryCreatedEvent,
                    new RepositoryCreatedEventArgs(reposiroryId, repositoryPath, methodInfo));
            }

            public void OnRepositoryRetired(int repositoryId, string repositoryPath)
            {
                InvokeEventDelegates(
                    this.EventOwner.RepositoryRetiredEvent,
                    new RepositoryRetiredEventArgs(repositoryId, repositoryPath));
            }
        }
    }
}
