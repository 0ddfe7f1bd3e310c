/*
 * Data-free serializable proxy event whose constructor tags it with the
 * AckInstallProxyEventHandler event type.
 */
using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    [Serializable()]
    internal class AckInstallProxyEventHandler : ProxyEvent
    {
        public AckInstallProxyEventHandler()
        {
            Type = ProxyEventType.AckInstallProxyEventHandler;
        }
    }
}
