/*
 * Builds a transport-secured binding from the address and lets the subclass factory create the
 * proxy. Proxy events are not wired here or in the publishing clients, so the proxy hooks do not
 * run for them.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class PublishingServiceClientBase<ProxyT> : ServiceClientBase<ProxyT> where ProxyT : ICommunicationObject
    {
        public PublishingServiceClientBase(string remoteAddress, Func<Binding, EndpointAddress, ProxyT> proxyFactory)
        {
            Binding binding = AddressHelper.GetBindingFromAddress(remoteAddress, SecurityMode.Transport);
            this.proxy = proxyFactory(binding, new EndpointAddress(remoteAddress));
        }
    }
}
