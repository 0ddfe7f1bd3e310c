/*
 * Pairs an optional style kind with its text; a null kind writes nothing.
 */
namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    internal class ExportStyle
    {
        public ExportStyleTypes? StyleType { get; set; }

        public string Content { get; set; }
    }
}
