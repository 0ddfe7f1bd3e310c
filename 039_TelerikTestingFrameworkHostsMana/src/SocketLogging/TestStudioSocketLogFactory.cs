/*
 * Creates a new TestStudioSocketLog for every GetLog call and passes the requested name through;
 * nothing is cached.
 */
#region 1 using

using SuperSocket.SocketBase.Logging;

#endregion

namespace Telerik.TestingFramework.Hosts.Manager.SocketLogging
{
    class TestStudioSocketLogFactory : ILogFactory
    {
        #region ILogFactory implementation

        public ILog GetLog(string name)
        {
            return new TestStudioSocketLog(name);
        }

        #endregion
    }
}
