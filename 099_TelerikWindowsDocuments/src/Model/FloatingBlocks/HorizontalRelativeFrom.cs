namespace Telerik.Windows.Documents.Model.FloatingBlocks
{
    /// <summary>
    /// What the horizontal position of a floating block is measured from.
    /// </summary>
    public enum HorizontalRelativeFrom
    {
        Paragraph,
        Margin,
        Page,
        LeftMargin,
        RightMargin
    }
}
