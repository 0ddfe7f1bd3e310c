namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// How the text of the paragraphs flows around a floating block: around its box, above and below it only, or not
    /// at all, the block lying behind or in front of the text.
    /// </summary>
    public enum WrappingStyle
    {
        Square,
        TopAndBottom,
        BehindText,
        InFrontOfText
    }
}
