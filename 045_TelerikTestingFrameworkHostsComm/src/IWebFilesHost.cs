/*
 * WCF contract for a host serving in-memory content: callers read its port and base URL, then map
 * or unmap byte arrays by URL or resource name.
 */
using System.ServiceModel;

namespace Telerik.TestingFramework.Hosts.Common
{
    [ServiceContract]
    public interface IWebFilesHost
    {
        [OperationContract]
        int GetPort();

        [OperationContract]
        string GetBaseUrl();

        [OperationContract]
        void MapUrl(string url, byte[] content);

        [OperationContract]
        void UnmapUrl(string url);

        [OperationContract]
        void MapResource(string name, byte[] content);

        [OperationContract]
        void UnmapResource(string name);
    }
}
