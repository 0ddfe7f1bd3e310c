using System;
using System.Threading;
using ArtOfTest.Common.Exceptions;
using Xunit;

namespace ArtOfTest.Common.Tests
{
    // Job: an asynchronous wait polls a condition until it holds, or reports that it timed out.
    public class WaitTests
    {
        static WaitResult RunWait(Action<WaitAsync> start)
        {
            var wait = new WaitAsync(2000, 20);
            WaitResult result = null;
            using (var done = new ManualResetEvent(false))
            {
                wait.WaitCompleted += (sender, e) => { result = e.WaitResult; done.Set(); };
                start(wait);
                Assert.True(done.WaitOne(10000), "the wait never completed");
            }
            return result;
        }

        [Fact]
        public void A_wait_succeeds_once_the_condition_holds_and_times_out_when_it_never_does()
        {
            int polls = 0;
            WaitResult met = RunWait(w => w.For<object>(o => Interlocked.Increment(ref polls) >= 3, null, false, 2000));
            Assert.Equal(WaitResultType.ConditionMet, met.ResultType);
            Assert.True(polls >= 3);

            WaitResult timedOut = RunWait(w => w.For<object>(o => false, null, false, 200));
            Assert.Equal(WaitResultType.TimedOut, timedOut.ResultType);
            Assert.Throws<TimeoutException>(() => timedOut.ThrowExceptionIfInError());
        }

        [Fact]
        public void An_inverted_wait_ends_when_the_condition_stops_holding()
        {
            int polls = 0;
            WaitResult result = RunWait(w => w.For<object>(o => Interlocked.Increment(ref polls) < 3, null, true, 2000));

            Assert.Equal(WaitResultType.ConditionMet, result.ResultType);
        }

        [Fact]
        public void A_condition_that_throws_ends_the_wait_as_aborted_or_element_not_found()
        {
            WaitResult aborted = RunWait(w => w.For<object>(o => { throw new InvalidOperationException("broken"); }, null, false, 2000));
            Assert.Equal(WaitResultType.ErrorAbort, aborted.ResultType);
            Assert.Contains("broken", aborted.Error);

            WaitResult notFound = RunWait(w => w.For<object>(o => { throw new FindElementException("no such element"); }, null, false, 2000));
            Assert.Equal(WaitResultType.ElementNotFound, notFound.ResultType);
            Assert.Throws<FindElementException>(() => notFound.ThrowExceptionIfInError());

            // The timeout passes while the condition still runs, and the condition then throws.
            WaitResult late = RunWait(w => w.For<object>(o => { Thread.Sleep(500); throw new InvalidOperationException("late"); }, null, false, 100));
            Assert.Equal(WaitResultType.ErrorAbort, late.ResultType);
        }
    }
}
