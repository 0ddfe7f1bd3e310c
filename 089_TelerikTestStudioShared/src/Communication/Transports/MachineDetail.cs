namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// Identifies the machine a process manager runs on.
    /// </summary>
    public class MachineDetail
    {
        public string MachineName { get; set; }

        // What the machine reports of itself, which the scheduling views show (written from them).
        public bool Is64Bit { get; set; }

        public int NumberLogicalCores { get; set; }

        public ConnectionState ConnectionState { get; set; }

        public int CurrentCPUPercentage { get; set; }

        public double CurrentRamMB { get; set; }

        public double RamMB { get; set; }

        public bool IsDialogMatchAsemblyUpdateAvailable { get; set; }

        public System.Collections.Generic.IEnumerable<BrowserInformationTransport> InstalledBrowsers { get; set; }
    }
}
