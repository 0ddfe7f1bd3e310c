namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Where the caret-moving command of the rich-text box moves the caret, as its keyboard gestures give it.
    /// </summary>
    public enum MoveCaretDirections
    {
        Previous,
        Next,
        PreviousWord,
        NextWord,
        Up,
        Down,
        ParagraphStart,
        ParagraphEnd,
        Home,
        End,
        DocumentStart,
        DocumentEnd,
        PageUp,
        PageDown,
    }
}
