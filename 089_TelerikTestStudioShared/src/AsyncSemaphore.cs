/*
 * Limits how many callers hold a resource at once without blocking threads. WaitOne either takes a
 * free slot or parks the caller on a queued task. Release hands its slot straight to the oldest
 * waiter, or returns it to the pool when nobody waits. Both methods guard the counter and the
 * queue with a lock on the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Shared
{
    public class AsyncSemaphore
    {
        private int _availableResources;
        private readonly Queue<TaskCompletionSource<bool>> _waitQueue = new Queue<TaskCompletionSource<bool>>();

        /// <summary>
        /// The default of one makes this a mutual-exclusion lock; zero or a negative count throws.
        /// </summary>
        public AsyncSemaphore(int maxResources = 1)
        {
            if (maxResources <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxResources));
            }

            _availableResources = maxResources;
        }

        public int TasksWaitingForResource
        {
            get
            {
                return _waitQueue.Count;
            }
        }

        public async Task WaitOne()
        {
            Task task = null;

            lock (_waitQueue)
            {
                if (_availableResources > 0)
                {
                    _availableResources--;
                    return;
                }

                var waiter = new TaskCompletionSource<bool>();

                _waitQueue.Enqueue(waiter);

                task = waiter.Task;
            }

            if (task != null)
            {
                await task;
            }
        }

        public void Release()
        {
            TaskCompletionSource<bool> task = null;

            lock (_waitQueue)
            {
                if (_waitQueue.Count > 0)
                {
                    task = _waitQueue.Dequeue();
                }
                else
                {
                    // The count only grows when no one is waiting; otherwise the slot passes to
                    // the dequeued waiter and the count stays zero.
                    _availableResources++;
                }
            }

            if (task != null)
            {
                // The waiter is completed outside the lock, so continuations that SetResult may
                // run inline do not execute while the lock is held.
                task.SetResult(true);
            }
        }
    }
}
