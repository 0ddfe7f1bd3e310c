/*
 * Shared base for the publishing proxies: a ClientBase<T> built from an explicit binding and
 * endpoint address rather than configuration.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public abstract class PublishingServiceProxyBase<T> : ClientBase<T>
        where T : class
    {
        public PublishingServiceProxyBase(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }
    }
}
