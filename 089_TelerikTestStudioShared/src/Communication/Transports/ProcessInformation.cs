using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A process a process manager started: its short name (controller, agent...), its id, which
    /// KillChildProcessByShortNameAsync takes, and the address it serves on.
    /// </summary>
    public class ProcessInformation
    {
        public string ShortName { get; set; }

        public int ProcessId { get; set; }

        public Uri Uri { get; set; }
    }
}
