using System;
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The header of one test list run (a dispatch group): its test list and project, when it ran, how many tests it
    /// expects, whether it finished and passed, the machines it ran on and its messages. The run's results are
    /// stored apart under the header's Id; the storage keeps headers in the "testlistresults" collection.
    /// </summary>
    public class TestListResultTransport : IDataTransport
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid TestListId { get; set; }

        public string TestListName { get; set; }

        /// <summary>
        /// The name of the run's result file.
        /// </summary>
        public string Filename { get; set; }

        public DateTime StartTime { get; set; }

        /// <summary>
        /// Empty while the run goes on.
        /// </summary>
        public DateTime? EndTime { get; set; }

        public bool IsFinished { get; set; }

        public int ExpectedTestCount { get; set; }

        public bool IsPassed { get; set; }

        public bool IsManual { get; set; }

        public bool IsRerun { get; set; }

        public bool HasWarnings { get; set; }

        /// <summary>
        /// The names of the machines the run was dispatched to.
        /// </summary>
        public List<string> Machines { get; set; }

        public List<string> Messages { get; set; }
    }
}
