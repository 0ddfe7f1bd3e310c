namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the direction in which a popup opens.
    /// </summary>
    public enum PopupDirection
    {
        /// <summary>
        /// Explicit values 0 to 3, so stored or compared numbers stay stable if members are
        /// reordered.
        /// </summary>
        TopLeft = 0,
        TopRight = 1,
        BottomLeft = 2,
        BottomRight = 3
    }
}
