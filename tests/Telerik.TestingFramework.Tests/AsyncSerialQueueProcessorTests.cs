using System;
using System.Collections.Generic;
using System.Threading;
using Telerik.TestingFramework.Threading;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    public class AsyncSerialQueueProcessorTests
    {
        class NumberMessage : AsyncSerialQueueProcessor.MessageBase
        {
            public int Number;
        }

        [Fact]
        public void PostedMessagesAreHandledOneAtATimeInOrder()
        {
            using (var processor = new AsyncSerialQueueProcessor())
            using (var done = new ManualResetEvent(false))
            {
                var handled = new List<int>();
                int iInside = 0, iMaxInside = 0;
                processor.HandleMessage += (sender, e) =>
                {
                    iMaxInside = Math.Max(iMaxInside, Interlocked.Increment(ref iInside));
                    handled.Add(((NumberMessage)e.NextMessage).Number);
                    Thread.Sleep(1);
                    Interlocked.Decrement(ref iInside);
                    if (handled.Count == 20) done.Set();
                };

                for (int i = 0; i < 20; i++)
                {
                    Assert.True(processor.PostMessage(new NumberMessage { Number = i }));
                }

                Assert.True(done.WaitOne(TimeSpan.FromSeconds(10)));
                Assert.Equal(20, handled.Count);
                for (int i = 0; i < 20; i++) Assert.Equal(i, handled[i]);
                Assert.Equal(1, iMaxInside);
            }
        }

        class NoStarvationProcessor : AsyncSerialQueueProcessor
        {
            public NoStarvationProcessor() { MaxIdleStarvationTimeSpan = Timeout.InfiniteTimeSpan; }
        }

        [Fact]
        public void MessagesAreHandledWithTheStarvationCheckOff()
        {
            using (var processor = new NoStarvationProcessor())
            using (var done = new ManualResetEvent(false))
            {
                processor.HandleMessage += (sender, e) => done.Set();
                Assert.True(processor.PostMessage(new NumberMessage()));
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(5)));
            }
        }

        [Fact]
        public void StoppedProcessorRefusesMessagesAndCallMessageRunsInline()
        {
            using (var processor = new AsyncSerialQueueProcessor())
            {
                int iCallingThread = Thread.CurrentThread.ManagedThreadId, iHandlerThread = -1;
                processor.HandleMessage += (sender, e) => iHandlerThread = Thread.CurrentThread.ManagedThreadId;

                Assert.True(processor.CallMessage(new NumberMessage(), TimeSpan.FromSeconds(5)));
                Assert.Equal(iCallingThread, iHandlerThread);

                processor.Continue = false;
                Assert.False(processor.PostMessage(new NumberMessage()));
                Assert.False(processor.CallMessage(new NumberMessage(), null));
            }
        }

        [Fact]
        public void DisposedProcessorThrows()
        {
            var processor = new AsyncSerialQueueProcessor();
            processor.Dispose();
            Assert.Throws<ObjectDisposedException>(() => processor.PostMessage(new NumberMessage()));
        }
    }
}
