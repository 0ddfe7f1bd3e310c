using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Core.Threading
{
    /// <summary>
    /// One dedicated background thread that runs the work handed to it one item at a time, in the
    /// order it was dispatched, so that state touched only from that thread needs no locks.
    /// </summary>
    public class ThreadDispatcher
    {
        private readonly BlockingCollection<Action> _workQueue = new BlockingCollection<Action>();

        private readonly ManualResetEvent _operationalEvent = new ManualResetEvent(false);

        private readonly Thread _thread;

        public ThreadDispatcher(string threadName, ApartmentState apartmentState, int maxStackSize)
        {
            _thread = new Thread(Run, maxStackSize);
            _thread.Name = threadName;
            _thread.IsBackground = true;
            _thread.SetApartmentState(apartmentState);
            _thread.Start();
        }

        /// <summary>
        /// Blocks until the dispatcher thread has started taking work.
        /// </summary>
        public void WaitTillOperational()
        {
            _operationalEvent.WaitOne();
        }

        /// <summary>
        /// True on every thread but the dispatcher's own.
        /// </summary>
        public bool NeedsDispatching()
        {
            return Thread.CurrentThread != _thread;
        }

        /// <summary>
        /// Queues the call and returns at once. A call that throws is reported to the error trace
        /// and the thread goes on with the next one.
        /// </summary>
        public void Dispatch(Delegate method, params object[] args)
        {
            _workQueue.Add(() =>
            {
                try
                {
                    method.DynamicInvoke(args);
                }
                catch (TargetInvocationException ex)
                {
                    TraceInfo.Error.ReportException(ex.InnerException);
                }
            });
        }

        /// <summary>
        /// Queues the call and blocks until the dispatcher thread has run it; returns its result,
        /// or throws what it threw. Called from the dispatcher thread itself this would never
        /// return, so callers check NeedsDispatching first.
        /// </summary>
        public TResult DispatchAndWaitResult<TResult>(Delegate method, params object[] args)
        {
            TResult result = default(TResult);
            ExceptionDispatchInfo error = null;
            using (var doneEvent = new ManualResetEvent(false))
            {
                _workQueue.Add(() =>
                {
                    try
                    {
                        result = (TResult)method.DynamicInvoke(args);
                    }
                    catch (TargetInvocationException ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex.InnerException);
                    }
                    finally
                    {
                        doneEvent.Set();
                    }
                });
                doneEvent.WaitOne();
            }
            if (error != null)
            {
                error.Throw();
            }
            return result;
        }

        private void Run()
        {
            _operationalEvent.Set();
            foreach (Action work in _workQueue.GetConsumingEnumerable())
            {
                work();
            }
        }
    }
}
