namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    /// <summary>
    /// How an element's formatting is written: the lower-case name is the attribute that carries it.
    /// </summary>
    internal enum ExportStyleTypes
    {
        Class,
        Style
    }
}
