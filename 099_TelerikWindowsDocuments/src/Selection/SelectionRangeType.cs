namespace Telerik.Windows.Documents.Selection
{
    public enum SelectionRangeType
    {
        Text,
        DocumentElement,
        Table,
        TableRow,
        TableCell,
        Composite
    }
}
