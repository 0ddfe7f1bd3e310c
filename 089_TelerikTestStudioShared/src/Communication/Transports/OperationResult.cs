namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// Whether a machine setting was applied, with the reason when it was not.
    /// </summary>
    public class OperationResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
