/*
 * Proxy event that carries no data; its constructor only tags it with the AckInstallProxy event
 * type.
 */
using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    [Serializable()]
    internal class AckInstallProxy : ProxyEvent
    {
        public AckInstallProxy()
        {
            Type = ProxyEventType.AckInstallProxy;
        }
    }
}
