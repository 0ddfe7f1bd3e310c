/*
 * Supplies a fixed storage address chosen at construction, returning it as an already completed
 * task so it fits callers that expect an asynchronous lookup.
 */
using System;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Storage.Cloud;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class PredefinedCloudStorageUriProvider : ICloudStorageUriProvider
    {
        private readonly Uri storageUri;

        public PredefinedCloudStorageUriProvider(Uri storageUri)
        {
            this.storageUri = storageUri;
        }

        public Task<Uri> GetStorageUriAsync()
        {
            return Task.FromResult(this.storageUri);
        }
    }
}
