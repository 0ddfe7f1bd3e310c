namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// Identifies the machine a process manager runs on.
    /// </summary>
    public class MachineDetail
    {
        public string MachineName { get; set; }
    }
}
