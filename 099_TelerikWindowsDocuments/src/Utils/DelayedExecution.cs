using System;
using System.Threading;
using System.Windows.Threading;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Runs an action once a wait interval has passed since the last call to Execute (each call starts the
    /// wait again), on the dispatcher it was made for, or on a pool thread when asked to run
    /// asynchronously; then runs its next action, if any. Halt drops a pending run and the next action.
    /// </summary>
    internal class DelayedExecution
    {
        private readonly Action action;
        private readonly Dispatcher dispatcher;
        private readonly bool executeAsynch;
        private readonly object sync = new object();
        private Timer timer;
        private int generation;

        public DelayedExecution(Action action, long waitMilliseconds)
            : this(action, waitMilliseconds, false, Dispatcher.CurrentDispatcher)
        {
        }

        public DelayedExecution(Action action, long waitMilliseconds, bool executeAsynch, Dispatcher dispatcher)
        {
            this.action = action;
            this.WaitInterval = TimeSpan.FromMilliseconds(waitMilliseconds);
            this.executeAsynch = executeAsynch;
            this.dispatcher = dispatcher;
        }

        public TimeSpan WaitInterval { get; set; }

        public DelayedExecution NextAction { get; set; }

        public void Execute()
        {
            this.Execute(this.executeAsynch);
        }

        public void Execute(bool executeAsynch)
        {
            lock (this.sync)
            {
                int current = ++this.generation;
                if (this.timer != null)
                {
                    this.timer.Dispose();
                }

                this.timer = new Timer(state => this.Run(current, executeAsynch), null, this.WaitInterval, Timeout.InfiniteTimeSpan);
            }
        }

        public void Halt()
        {
            lock (this.sync)
            {
                this.generation++;
                if (this.timer != null)
                {
                    this.timer.Dispose();
                    this.timer = null;
                }
            }
        }

        private bool IsCurrent(int current)
        {
            lock (this.sync)
            {
                return current == this.generation;
            }
        }

        private void Run(int current, bool executeAsynch)
        {
            if (!this.IsCurrent(current))
            {
                return;
            }

            Action run = () =>
            {
                if (!this.IsCurrent(current))
                {
                    return;
                }

                this.action();
                if (this.NextAction != null && this.IsCurrent(current))
                {
                    this.NextAction.Execute();
                }
            };

            if (executeAsynch || this.dispatcher == null)
            {
                run();
            }
            else
            {
                this.dispatcher.BeginInvoke(run);
            }
        }
    }
}
