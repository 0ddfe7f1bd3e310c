using System.Collections.Generic;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The state of one test of a run (declared nowhere, written from the execution status views and the remote
    /// executor's status call): whether it still runs, and how many processes it uses on each machine, keyed by
    /// machine name.
    /// </summary>
    public class TestExecutionStatus
    {
        public bool IsRunning { get; set; }

        public Dictionary<string, int> MachineProcessesUsed { get; set; }
    }
}
