using System;
using System.Collections.Generic;
using System.Threading;

namespace Telerik.JustMock.VS.Async.Core
{
    /// <summary>
    /// Runs queued actions one at a time, in order, on its own background thread, so service
    /// events reach the UI in the order they arrived. Pending actions can be dropped at once.
    /// </summary>
    public sealed class SimpleDispatcher : IDisposable
    {
        private readonly Queue<Action> pending = new Queue<Action>();
        private readonly object sync = new object();
        private Thread thread;
        private bool stopping;

        /// <summary>
        /// Starting a dispatcher that runs already does nothing.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (thread != null)
                {
                    return;
                }

                stopping = false;
                thread = new Thread(Run) { IsBackground = true, Name = "SimpleDispatcher" };
                thread.Start();
            }
        }

        public void InvokeAsync(Action action)
        {
            lock (sync)
            {
                pending.Enqueue(action);
                Monitor.Pulse(sync);
            }
        }

        public void ClearPendingTasks()
        {
            lock (sync)
            {
                pending.Clear();
            }
        }

        public void Dispose()
        {
            Thread running;
            lock (sync)
            {
                stopping = true;
                pending.Clear();
                Monitor.PulseAll(sync);
                running = thread;
                thread = null;
            }

            if (running != null && running != Thread.CurrentThread)
            {
                running.Join();
            }
        }

        private void Run()
        {
            while (true)
            {
                Action action;
                lock (sync)
                {
                    while (pending.Count == 0 && !stopping)
                    {
                        Monitor.Wait(sync);
                    }

                    if (stopping)
                    {
                        return;
                    }

                    action = pending.Dequeue();
                }

                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceWarning("SimpleDispatcher: queued action failed: {0}", ex);
                }
            }
        }
    }
}
