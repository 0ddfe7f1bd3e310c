/*
 * Queries the cloud storage service over HTTP for its status and its version. Both methods ask the
 * injected URI provider for the base address on every call, send a GET to a relative v1 path,
 * require a success status, and deserialize the JSON body with Newtonsoft.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Interfaces.Storage.Cloud;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageServiceStatusProvider : ICloudStorageServiceStatusProvider
    {
        private readonly ICloudStorageUriProvider uriProvider;

        public CloudStorageServiceStatusProvider(ICloudStorageUriProvider uriProvider)
        {
            this.uriProvider = uriProvider;
        }

        public async Task<StorageServerStatus> GetStatusAsync()
        {
            using (var client = new HttpClient())
            {
                // Per standard URI resolution, the relative v1 path replaces the last segment of
                // this address unless the address ends with a slash.
                client.BaseAddress = await this.uriProvider.GetStorageUriAsync();

                var apiResponse = await client.GetAsync("v1/status");

                // A non-success status throws HttpRequestException here, so the content check and
                // parsing below only see successful responses.
                apiResponse.EnsureSuccessStatusCode();

                if (apiResponse.Content == null)
                {
                    throw new InvalidOperationException("The storage service provided un unknow response.");
                }

                var stringContent = await apiResponse.Content.ReadAsStringAsync();
                var status = JsonConvert.DeserializeObject<StorageServerStatus>(stringContent);
                // Alive overwrites any status value from the body; reaching this line means the
                // service answered.
                status.Status = MachineState.Alive;

                return status;
            }
        }

        public async Task<ServiceVersion> GetVersionAsync()
        {
            using (var client = new HttpClient())
            {
                client.BaseAddress = await this.uriProvider.GetStorageUriAsync();

                var apiResponse = await client.GetAsync("v1/serviceversion");

                apiResponse.EnsureSuccessStatusCode();

                if (apiResponse.Content == null)
                {
                    throw new InvalidOperationException("The storage service provided un unknow response.");
                }

                var stringContent = await apiResponse.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<ServiceVersion>(stringContent);
            }
        }
    }
}
