/*
 * Wraps WCF's ClientBase so callers pass a binding and address, then use the typed channel through
 * Proxy.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Telerik.TestingFramework.Hosts.Common
{
    public class ClientProxy<T> : ClientBase<T> where T : class
    {
        public ClientProxy(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public T Proxy
        {
            get { return this.Channel; }
        }
    }
}
