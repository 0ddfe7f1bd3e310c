namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Handler of the proxy's BeforeResponse and AfterResponse events.
    /// </summary>
    public delegate void HttpResponseHandler(object sender, HttpResponseEventArgs args);
}
