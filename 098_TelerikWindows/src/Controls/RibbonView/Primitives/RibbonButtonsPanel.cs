/*
 * Lays children out in one left-to-right row separated by ItemSpacing. Galleries are measured
 * last, so they can take the row height set by the other children. Children with zero width or
 * height add neither width nor spacing.
 */
namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// RibbonButtonsPanel class.
    /// </summary>
    public class RibbonButtonsPanel : RibbonPanelBase
    {
        /// <summary>
        /// MeasureOverride.
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns>
        /// The resultz.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size result = new Size(0, 0);
            // Infinite width lets non-gallery children report their natural width.
            Size sizeForGallery = new Size(double.PositiveInfinity, availableSize.Height);

            int validElementsCount = 0;
            foreach (UIElement element in this.Children.OfType<UIElement>().Where(x => !(x is RadRibbonGallery)))
            {
                element.Measure(sizeForGallery);

                // Zero-size children, such as collapsed ones, neither widen the row nor count
                // toward spacing.
                if (element.DesiredSize.Width > 0 && element.DesiredSize.Height > 0)
                {
                    result.Width += element.DesiredSize.Width;
                    result.Height = Math.Max(result.Height, element.DesiredSize.Height);
                    validElementsCount++;
                }
            }

            // When height is unbounded, galleries get the tallest other child's height. Galleries
            // add width but never raise the row height.
            double gallerySize = double.IsInfinity(availableSize.Height) ? result.Height : availableSize.Height;
            foreach (RadRibbonGallery element in this.Children.OfType<RadRibbonGallery>())
            {
                element.Measure(new Size(availableSize.Width, gallerySize));

                if (element.DesiredSize.Width > 0 && element.DesiredSize.Height > 0)
                {
                    result.Width += element.DesiredSize.Width;
                    validElementsCount++;
                }
            }

            if (validElementsCount != 0)
            {
                // One spacing goes between each pair of counted children. Example: 3 children with
                // spacing 3 add 6.
                result.Width += (validElementsCount - 1) * this.ItemSpacing;
            }

            if (result == Size.Empty)
            {
                result = availableSize;
            }

            return result;
        }

        /// <summary>
        /// ArrangeOverride.
        /// </summary>
        /// <param name="finalSize">Size of the final.</param>
        /// <returns>
        /// The size.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double currentWidth = 0;
            int validElementsCount = 0;
            foreach (UIElement element in this.Children)
            {
                // Arranges in Children order rather than measure order. A zero-size child is
                // placed at the current X but does not advance it.
                element.Arrange(new Rect(currentWidth, 0, element.DesiredSize.Width, finalSize.Height));
                if (element.DesiredSize.Width > 0 && element.DesiredSize.Height > 0)
                {
                    currentWidth += element.DesiredSize.Width + this.ItemSpacing;
                    validElementsCount++;
                }
            }

            // Drops the spacing added after the last counted child.
            double finalWidth = validElementsCount != 0 ? currentWidth - this.ItemSpacing : currentWidth;
            return new Size(finalWidth, finalSize.Height);
        }
    }
}
