namespace Telerik.Licensing
{
    using System;
    using System.IO.IsolatedStorage;
    using System.Threading;

    /// <summary>
    /// Runs an action against the per-user, per-assembly isolated store while holding the given
    /// mutex, so processes sharing that mutex never use the store at the same time.
    /// </summary>
    internal class IsolatedStorageSynchronizationObject
    {
        private Mutex storageMutex;

        internal IsolatedStorageSynchronizationObject(Mutex mutex)
        {
            this.storageMutex = mutex;
        }

        internal void TryGetAccess(Action<IsolatedStorageFile> action)
        {
            // Every failure is swallowed, including a wait that times out. The action then does
            // not run, and callers keep their default results.
            try
            {
                // if for 3000 ms another process has not taken the mutex
                if (this.storageMutex.WaitOne(3000))
                {
                    // The release sits in finally so the mutex is freed even when opening the
                    // store or the action throws.
                    try
                    {
                        try
                        {
                            using (var iso = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
                            {
                                action(iso);
                            }
                        }
                        catch
                        {
                        }
                    }
                    finally
                    {
                        // Release the Mutex.
                        this.storageMutex.ReleaseMutex();
                    }
                }
            }
            catch
            {
                // ignore
            }
        }
    }
}
