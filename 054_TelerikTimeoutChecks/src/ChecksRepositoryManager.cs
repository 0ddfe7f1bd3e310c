/*
 * Expires checks by age: a check counts as expired once the time since its stored last-checked
 * time reaches the tracking interval. InvalidateOldChecks removes every such check from the
 * repository and then flushes the repository to storage.
 */
using System;
using System.Collections.Generic;
using Telerik.TimeoutChecks.Models;

namespace Telerik.TimeoutChecks
{
    public class ChecksRepositoryManager<TCheck> where TCheck : Check
    {
        protected readonly IChecksRepository<TCheck> checksRepository;
        protected readonly TimeSpan TrackingInterval;

        public ChecksRepositoryManager(IChecksRepository<TCheck> checksRepository, TimeSpan trackingInterval)
        {
            this.checksRepository = checksRepository;
            this.TrackingInterval = trackingInterval;
        }

        public void SetLastChecked(TCheck check)
        {
            check.SetLastChecked(DateTime.UtcNow);
        }

        public virtual void InvalidateOldChecks()
        {
            this.RemoveOldChecks();

            this.checksRepository.Flush();
        }

        public bool CheckIsExpired(TCheck check)
        {
            // The bound is inclusive: with a one-day interval, a check last stamped exactly 24
            // hours ago is already expired.
            if (DateTime.UtcNow - check.GetLastChecked() >= this.TrackingInterval)
            {
                return true;
            }

            return false;
        }

        private void RemoveOldChecks()
        {
            // Iterates a copy because RemoveCheck changes the repository's list, and changing it
            // would break enumeration of the original.
            var checksCopy = new List<TCheck>(this.checksRepository.GetChecks());

            foreach (var check in checksCopy)
            {
                if (this.CheckIsExpired(check))
                {
                    this.checksRepository.RemoveCheck(check);
                }
            }
        }
    }
}
