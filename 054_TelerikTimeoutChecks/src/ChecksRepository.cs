/*
 * Keeps an in-memory list of checks that is loaded from isolated storage on first use. It adds a
 * check only when no equal one is stored, removes every equal one, and writes the whole list back
 * when Flush is called. Changes stay in memory until Flush runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.TimeoutChecks.Models;
using Telerik.TimeoutChecks.Storage;

namespace Telerik.TimeoutChecks
{
    public class ChecksRepository<TChecksStorage, TCheck> : IChecksRepository<TCheck> where TChecksStorage : ChecksIsolatedStorage<TChecksStorage, TCheck>, new() where TCheck : Check, IEquatable<TCheck>
    {
        /// <summary>
        /// The lock is static, so one lock is shared by every repository with the same type
        /// arguments.
        /// </summary>
        private static readonly object RepositoryLock = new object();

        private TChecksStorage trackedElements;

        private TChecksStorage TrackedElements
        {
            get
            {
                // The storage is loaded on first access and reused by later calls, so edits made
                // through Checks stay visible until they are saved.
                if (this.trackedElements == null)
                {
                    this.trackedElements = ChecksIsolatedStorageFactory<TChecksStorage, TCheck>.CreateInstance();
                }

                return this.trackedElements;
            }
        }

        public IList<TCheck> GetChecks()
        {
            return this.TrackedElements.Checks;
        }

        public void AddCheck(TCheck check)
        {
            lock (RepositoryLock)
            {
                var existingCheck = this.TrackedElements.Checks.FirstOrDefault(c => c.Equals(check));

                if (existingCheck == null)
                {
                    this.TrackedElements.Checks.Add(check);
                }
            }
        }

        public void RemoveCheck(TCheck check)
        {
            lock (RepositoryLock)
            {
                this.TrackedElements.Checks.RemoveAll(c => c.Equals(check));
            }
        }

        public void Flush()
        {
            lock (RepositoryLock)
            {
                this.TrackedElements.SaveObjectState();
            }
        }
    }
}
