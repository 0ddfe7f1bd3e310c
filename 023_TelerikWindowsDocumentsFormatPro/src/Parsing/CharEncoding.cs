namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing
{
    /// <summary>
    /// The character encoding that the parser reads the input stream with.
    /// </summary>
    public enum CharEncoding
    {
        UTF8,
        Unicode,
        ASCII
    }
}
