/*
 * WCF contract for querying a PDF viewer server's port and stopping it.
 */
using System.ServiceModel;

namespace Telerik.TestingFramework.Hosts.Common
{
    [ServiceContract]
    public interface IPDFViewerServerHost
    {
        [OperationContract]
        int GetPort();

        [OperationContract]
        void Stop();
    }
}
