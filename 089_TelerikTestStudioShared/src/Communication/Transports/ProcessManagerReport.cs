using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// What a process manager reports about its machine to the execution manager, which files it
    /// under MachineDetail.MachineName, and the address the process manager serves on.
    /// </summary>
    public class ProcessManagerReport
    {
        public MachineDetail MachineDetail { get; set; }

        public Uri HostAddress { get; set; }
    }
}
