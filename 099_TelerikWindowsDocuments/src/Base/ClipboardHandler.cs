/*
 * Ties one clipboard format name to the provider that imports it, plus an optional string filter
 * applied before import.
 */
namespace Telerik.Windows.Documents.Base
{
    using System;

    using Telerik.Windows.Documents.FormatProviders;

    public class ClipboardHandler
    {
        public IDocumentFormatProvider DocumentFormatProvider { get; set; }
        public string ClipboardDataFormat { get; set; }
        public Func<string, string> ClipboardStringFilter { get; set; }
    }
}
