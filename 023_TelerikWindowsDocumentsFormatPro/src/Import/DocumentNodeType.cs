using System;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    /// <summary>
    /// What an HTML element becomes in the document; an element may be several at once (li is a paragraph and a list item).
    /// </summary>
    [Flags]
    internal enum DocumentNodeType
    {
        Unknown = 0,
        Container = 1,
        Span = 2,
        Paragraph = 4,
        CanContainText = 8,
        Annotation = 16,
        LineBreak = 32,
        Image = 64,
        UnorderedList = 128,
        OrderedList = 256,
        ListItem = 512,
        BlockElement = 1024,
        Table = 2048,
        TableRow = 4096,
        TableCell = 8192
    }
}
