using System.Collections.Generic;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A process manager's state and the processes it has started and not yet stopped.
    /// </summary>
    public class ProcessManagerStatus
    {
        public MachineState State { get; set; }

        public List<ProcessInformation> Processes { get; set; }
    }
}
