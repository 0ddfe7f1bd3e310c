namespace Telerik.TestStudio.Shared.Communication.Interfaces
{
    using System.Threading.Tasks;

    using Telerik.TestStudio.Shared.Communication.Transports;
    using Telerik.TestStudio.Shared.Storage;

    /// <summary>
    /// Asks the storage service for its state and version.
    /// </summary>
    public interface ICloudStorageServiceStatusProvider
    {
        Task<StorageServerStatus> GetStatusAsync();

        Task<ServiceVersion> GetVersionAsync();
    }
}
