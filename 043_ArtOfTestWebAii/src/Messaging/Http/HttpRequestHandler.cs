namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Handler of the proxy's BeforeRequest and AfterRequest events.
    /// </summary>
    public delegate void HttpRequestHandler(object sender, HttpRequestEventArgs args);
}
