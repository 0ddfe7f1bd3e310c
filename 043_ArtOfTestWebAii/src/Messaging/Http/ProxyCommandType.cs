namespace ArtOfTest.WebAii.Messaging.Http
{
    public enum ProxyCommandType
    {
        StopProfiling
    }
}
