namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The execution manager's licence state.
    /// </summary>
    public class LicenseInfo
    {
        public bool IsLicensed { get; set; }

        public string Message { get; set; }
    }
}
