/*
 * Exposes a task that stays pending until CompleteKeepAliveTask is called, then finishes with
 * true.
 */
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    internal class ProcessKeepAliveTaskProvider : IProcessKeepAliveTaskProvider
    {
        public ProcessKeepAliveTaskProvider()
        {
            keepAliveTaskCompletionSource = new TaskCompletionSource<bool>();
        }

        public Task<bool> KeepAliveTask
        {
            get
            {
                return this.keepAliveTaskCompletionSource.Task;
            }
        }

        public void CompleteKeepAliveTask()
        {
            // SetResult throws if the task has already finished, so a second call raises
            // InvalidOperationException.
            keepAliveTaskCompletionSource.SetResult(true);
        }

        /// <summary>
        /// Created once in the constructor, so every read of KeepAliveTask returns the same task.
        /// </summary>
        private readonly TaskCompletionSource<bool> keepAliveTaskCompletionSource;
    }
}
