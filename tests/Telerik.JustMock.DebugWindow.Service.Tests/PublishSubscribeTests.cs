using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.Threading;
using Telerik.JustMock.DebugWindow.Service.Client;
using Telerik.JustMock.DebugWindow.Service.Model;
using Xunit;

namespace Telerik.JustMock.DebugWindow.Service.Tests
{
    public class PublishSubscribeTests
    {
        /// <summary>
        /// Mono's CommunicationObject.Close() waits its fixed one-minute default on a duplex
        /// channel before the client falls back to Abort, so subscribers are let go in the
        /// background once the host is gone.
        /// </summary>
        private static void DisposeInBackground(IDisposable client)
        {
            ThreadPool.QueueUserWorkItem(state => client.Dispose());
        }

        [Fact]
        public void TraceMessagePublishedByOneClientReachesTheSubscriber()
        {
            TraceEventsSubscriptionServiceClient subscriber = null;
            using (var host = new HostProcess(HostProcess.AllServices))
            {
                Assert.True(host.WaitListening(30000), "host did not start");

                subscriber = new TraceEventsSubscriptionServiceClient(host.Address("TraceEventsSubscriptionService"));
                using (var publisher = new TraceEventsPublishingServiceClient(host.Address("TraceEventsPublishingService")))
                {
                    var received = new BlockingCollection<TraceEventArgs>();
                    subscriber.TraceEvent += (sender, e) => received.Add(e);

                    Assert.True(subscriber.WaitForServiceAvailability(20000));
                    subscriber.Subscribe();

                    publisher.TraceMessage("arranged Foo.Bar");

                    TraceEventArgs args;
                    Assert.True(received.TryTake(out args, 20000), "no trace event arrived");
                    Assert.Equal("arranged Foo.Bar", args.MessageText);
                }
            }

            DisposeInBackground(subscriber);
        }

        [Fact]
        public void MockRepositoryEventsReachTheSubscriberWithTheirData()
        {
            MockRepositorySubscriptionServiceClient subscriber = null;
            using (var host = new HostProcess(HostProcess.AllServices))
            {
                Assert.True(host.WaitListening(30000), "host did not start");

                subscriber = new MockRepositorySubscriptionServiceClient(host.Address("MockRepositorySubscriptionService"));
                var created = new BlockingCollection<MockCreatedEventArgs>();
                var invoked = new BlockingCollection<MockInvokedEventArgs>();
                subscriber.MockCreatedEvent += (sender, e) => created.Add(e);
                subscriber.MockInvokedEvent += (sender, e) => invoked.Add(e);

                // With AutoRecovery on, the client subscribes by itself once the probe answers.
                subscriber.AutoRecovery = true;
                Assert.True(subscriber.WaitForServiceAvailability(20000));

                var type = new ValueInfo { AssemblyQualifiedName = typeof(Type).AssemblyQualifiedName, StringValue = "Shop.ICart, Shop", EscapedStringValue = "Shop.ICart, Shop" };
                var mock = new Mock { MethodMock = new MethodMock { DeclaringType = type, Name = "Add" } };
                var matchers = new[]
                {
                    new Matcher { Kind = MatcherKind.ByValue, ExpressionString = "5", ArgName = "count", ArgType = type, IsArgParam = false },
                    new Matcher { Kind = MatcherKind.Any, ExpressionString = "Arg.AnyString", ArgName = "names", IsArgParam = true }
                };
                var invocation = new Invocation
                {
                    Instance = new ValueInfo { AssemblyQualifiedName = "Shop.CartProxy, Proxies", StringValue = "cart" },
                    Arguments = new[] { new ValueInfo { AssemblyQualifiedName = typeof(int).AssemblyQualifiedName, StringValue = "5" } },
                    ReturnValue = new ValueInfo { AssemblyQualifiedName = typeof(bool).AssemblyQualifiedName, StringValue = "True" }
                };

                // Subscribing runs on the availability timer right after the probe answers, so the
                // publisher repeats the first notice until it gets through.
                using (var publisher = new MockRepositoryPublishingServiceClient(host.Address("MockRepositoryPublishingService")))
                {
                    MockCreatedEventArgs createdArgs = null;
                    for (int attempt = 0; attempt < 20 && createdArgs == null; attempt++)
                    {
                        publisher.MockCreated(3, "/3", mock, matchers);
                        created.TryTake(out createdArgs, 500);
                    }

                    Assert.NotNull(createdArgs);
                    Assert.Equal(3, createdArgs.RepositoryId);
                    Assert.Equal("/3", createdArgs.RepositoryPath);
                    Assert.Equal(mock.MethodMock, createdArgs.Mock.MethodMock);
                    Assert.Equal(new[] { MatcherKind.ByValue, MatcherKind.Any }, new[] { createdArgs.ArgumentMatchers[0].Kind, createdArgs.ArgumentMatchers[1].Kind });
                    Assert.Equal("count", createdArgs.ArgumentMatchers[0].ArgName);
                    Assert.True(createdArgs.ArgumentMatchers[1].IsArgParam);

                    publisher.MockInvoked(3, "/3", mock, invocation);
                    MockInvokedEventArgs invokedArgs;
                    Assert.True(invoked.TryTake(out invokedArgs, 20000), "no invocation event arrived");
                    Assert.Equal("cart", invokedArgs.Invocation.Instance.StringValue);
                    Assert.Equal("5", invokedArgs.Invocation.Arguments[0].StringValue);
                    Assert.Equal("True", invokedArgs.Invocation.ReturnValue.StringValue);
                }
            }

            DisposeInBackground(subscriber);
        }

        [Fact]
        public void SecondSubscribeOfOneSessionIsRefusedAndAbortsTheProxy()
        {
            TraceEventsSubscriptionServiceClient subscriber = null;
            using (var host = new HostProcess(new[] { "TraceEventsSubscriptionService" }))
            {
                Assert.True(host.WaitListening(30000), "host did not start");

                subscriber = new TraceEventsSubscriptionServiceClient(host.Address("TraceEventsSubscriptionService"));
                Assert.True(subscriber.WaitForServiceAvailability(20000));
                subscriber.Subscribe();

                // The session id is already in the store, so the service fails the call.
                Assert.ThrowsAny<CommunicationException>(() => subscriber.Subscribe());
                // The client aborted its proxy, so the session is gone for good (Mono reports the
                // aborted channel as disposed).
                Assert.Throws<ObjectDisposedException>(() => subscriber.Unsubscribe());
            }

            DisposeInBackground(subscriber);
        }
    }
}
