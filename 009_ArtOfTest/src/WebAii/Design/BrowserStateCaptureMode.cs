namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// What a BrowserState captures of the browser: its DOM, its image, or both.
    /// </summary>
    public enum BrowserStateCaptureMode
    {
        DomOnly,
        ImageOnly,
        DomAndImage
    }
}
