namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents that no line should be drawn.
    /// </summary>
    public class NoneLineDecoration : IUnderlineUIDecorationProvider
    {
        /// <summary>
        /// Creates <see cref="UIElement"/> that represents no line decoration.
        /// </summary>
        /// <param name="currentRectangle">Current rectangle where the element should draw the underline.</param>
        /// <param name="color">Color of the underline.</param>
        /// <returns>Element that represents the underline.</returns>
        public UIElement CreateDecorationUI(RectangleF currentRectangle, Color color)
        {
            // Returns null to mean that nothing is drawn; callers must handle a null element.
            return null;
        }
    }
}
