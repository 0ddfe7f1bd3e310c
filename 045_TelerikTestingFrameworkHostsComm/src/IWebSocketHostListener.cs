/*
 * Callbacks reporting a client response or a closed session, keyed by session id.
 */
using System.ServiceModel;

namespace Telerik.TestingFramework.Hosts.Common
{
    [ServiceContract]
    public interface IWebSocketHostListener
    {
        [OperationContract]
        void OnClientResponseReceived(string sessionId, string response);

        [OperationContract]
        void OnSessionClosed(string sessionId);
    }
}
