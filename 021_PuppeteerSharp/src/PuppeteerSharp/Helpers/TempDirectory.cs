/*
 * Creates a directory on construction (by default a randomly named one under the system temp path)
 * and removes it with all its contents on dispose, on finalization or on an explicit DeleteAsync
 * call. Deletion is started once: the first call stores its task and later calls get that same
 * task back. Removal retries with growing delays while the directory still exists, so a locked
 * file delays deletion rather than failing it.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PuppeteerSharp.Helpers
{
    internal class TempDirectory : IDisposable
    {
        private Task _deleteTask;

        public TempDirectory() : this(global::System.IO.Path.Combine(global::System.IO.Path.GetTempPath(), global::System.IO.Path.GetRandomFileName()))
        {
        }

        public TempDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Path must be specified", nameof(path));
            }

            Directory.CreateDirectory(path);
            Path = path;
        }

        ~TempDirectory()
        {
            Dispose(false);
        }

        public string Path { get; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            // Dispose and the finalizer start deletion without awaiting it; the null check skips
            // this once a delete has already been started.
            if (_deleteTask == null)
            {
                DeleteAsync();
            }
        }

        public override string ToString() => Path;

        public Task DeleteAsync(CancellationToken cancellationToken = default)
            => _deleteTask ?? (_deleteTask = DeleteAsync(Path, CancellationToken.None));

        private static async Task DeleteAsync(string path, CancellationToken cancellationToken = default)
        {
            var retryDelay = 200;
            while (Directory.Exists(path))
            {
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    Directory.Delete(path, true);
                    break;
                }
                catch
                {
                    await Task.Delay(retryDelay, cancellationToken).ConfigureAwait(false);
                    if (retryDelay < 8000)
                    {
                        // The delay doubles from 200 ms: 200, 400, 800, 1600, 3200, 6400, then
                        // stays at 8000 ms for every later attempt.
                        retryDelay = Math.Min(2 * retryDelay, 8000);
                    }
                }
            }
        }
    }
}
