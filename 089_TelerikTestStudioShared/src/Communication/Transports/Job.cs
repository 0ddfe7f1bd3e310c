using System;
using System.Collections.Generic;
using Telerik.TestStudio.Shared.Storage.Cloud;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A test list run queued with the execution manager. Id names the run in the jobs/{id}
    /// routes; Path is read as PathType says.
    /// </summary>
    public class Job
    {
        public Guid Id { get; set; }

        public string TestList { get; set; }

        public Guid TestListId { get; set; }

        public string Path { get; set; }

        public PathType PathType { get; set; }

        /// <summary>
        /// The project the test list belongs to.
        /// </summary>
        public ProjectInfo ProjectInfo { get; set; }

        /// <summary>
        /// The cloud storage the run's results go to (a cloud or persistent path).
        /// </summary>
        public CloudStorageCredentials Credentials { get; set; }

        /// <summary>
        /// When the job runs.
        /// </summary>
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Who is mailed about the run, and when.
        /// </summary>
        public NotificationSettings Notification { get; set; }

        /// <summary>
        /// The network names of the machines the job runs on.
        /// </summary>
        public List<string> MachinesToUse { get; set; }
    }
}
