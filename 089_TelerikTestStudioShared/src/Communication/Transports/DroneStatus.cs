using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A test machine as the execution manager knows it: its state and the details its process
    /// manager last reported, with the address that process manager serves on.
    /// </summary>
    public class DroneStatus
    {
        public MachineState State { get; set; }

        public MachineDetail Details { get; set; }

        public Uri HostAddress { get; set; }

        /// <summary>
        /// The machine's operating system, as the scheduling views show it.
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        /// How many test processes run on the machine.
        /// </summary>
        public int RunningProcesses { get; set; }
    }
}
