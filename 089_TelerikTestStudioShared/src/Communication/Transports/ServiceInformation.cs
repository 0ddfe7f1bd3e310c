using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The answer to starting a service process: the process id and the address it serves on.
    /// </summary>
    public class ServiceInformation
    {
        public int ProcessId { get; set; }

        public Uri Uri { get; set; }
    }
}
