namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Draws an underline: makes the element that shows it in a rectangle, in a colour.
    /// </summary>
    public interface IUnderlineUIDecorationProvider
    {
        /// <summary>
        /// Creates the element that draws the underline in <paramref name="currentRectangle"/>,
        /// or null when nothing is drawn.
        /// </summary>
        UIElement CreateDecorationUI(RectangleF currentRectangle, Color color);
    }
}
