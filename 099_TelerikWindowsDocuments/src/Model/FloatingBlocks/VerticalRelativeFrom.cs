namespace Telerik.Windows.Documents.Model.FloatingBlocks
{
    /// <summary>
    /// What the vertical position of a floating block is measured from.
    /// </summary>
    public enum VerticalRelativeFrom
    {
        Paragraph,
        Margin,
        Page,
        TopMargin,
        BottomMargin
    }
}
