namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Where content sits in a box that is larger than the content.
    /// </summary>
    public enum ContentAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
