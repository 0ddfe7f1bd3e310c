using System.Windows;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The layout box a UI element shows (an image, a span's text block, a table border's resize thumb), kept in an
    /// attached property of the element, so what is clicked or dragged leads back to its box. Null takes the
    /// association away (a pooled element is released).
    /// </summary>
    public static class LayoutBoxUIElementExtensions
    {
        /// <summary>
        /// The layout box associated with the element.
        /// </summary>
        public static readonly DependencyProperty AssociatedLayoutBoxProperty =
            DependencyProperty.RegisterAttached("AssociatedLayoutBox", typeof(LayoutBox), typeof(LayoutBoxUIElementExtensions), new PropertyMetadata(null));

        /// <summary>
        /// Associates the element with the box it shows; null clears the association.
        /// </summary>
        public static void SetAssociatedLayoutBox(this UIElement element, LayoutBox layoutBox)
        {
            if (layoutBox == null)
            {
                element.ClearValue(AssociatedLayoutBoxProperty);
            }
            else
            {
                element.SetValue(AssociatedLayoutBoxProperty, layoutBox);
            }
        }

        /// <summary>
        /// The box the element shows; null when it shows none.
        /// </summary>
        public static LayoutBox GetAssociatedLayoutBox(this UIElement element)
        {
            return (LayoutBox)element.GetValue(AssociatedLayoutBoxProperty);
        }
    }
}
