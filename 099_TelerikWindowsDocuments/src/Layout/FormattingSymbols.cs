namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The symbols that lay out as a box of their own: spaces, tabs and breaks.
    /// </summary>
    public enum FormattingSymbols
    {
        Space,
        Enter,
        Tab,
        VerticalTab,
        LineBreak,
        PageBreak,
        ColumnBreak,
        ParagraphEndMark,
        EnSpace,
        EmSpace,
        FourPerEmSpace,
        ZeroWidthSpace,
        IdeographicSpace
    }
}
