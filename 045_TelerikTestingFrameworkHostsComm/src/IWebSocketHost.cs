/*
 * WCF contract for a web socket host: listeners register or deregister by pid, and callers send to
 * or close sessions by session id.
 */
using System.ServiceModel;

namespace Telerik.TestingFramework.Hosts.Common
{
    [ServiceContract]
    public interface IWebSocketHost
    {
        [OperationContract]
        void RegisterListener(int pid);

        [OperationContract]
        void DeregisterListener(int pid);

        [OperationContract]
        int GetPort();

        [OperationContract]
        void SendMessage(string sessionId, string message);

        [OperationContract]
        void CloseSession(string sessionId);
    }
}
