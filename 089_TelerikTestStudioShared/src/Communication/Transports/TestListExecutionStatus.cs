using System.Collections.Generic;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The state of one job run: whether it still runs, and how many processes it uses on each
    /// machine, keyed by machine name.
    /// </summary>
    public class TestListExecutionStatus
    {
        public bool IsRunning { get; set; }

        /// <summary>
        /// Whether the run has ended (it no longer runs); the local scheduling server's pending-jobs check reads it.
        /// </summary>
        public bool IsTestlistFinished
        {
            get { return !IsRunning; }
        }

        public Dictionary<string, int> MachineProcessesUsed { get; set; }

        /// <summary>
        /// The name of the test list the run executes.
        /// </summary>
        public string TestListName { get; set; }

        /// <summary>
        /// The state of each test of the run.
        /// </summary>
        public List<TestExecutionStatus> Tests { get; set; }
    }
}
