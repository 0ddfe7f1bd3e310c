namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// The formats results are saved and exported in.
    /// </summary>
    public enum FileFormat
    {
        Json,
        Xml,
        Html
    }
}
