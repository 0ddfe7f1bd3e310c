namespace ArtOfTest.WebAii.Messaging.Http
{
    public enum ProxyEventType
    {
        AckInstallProxy,
        AckInstallProxyEventHandler
    }
}
