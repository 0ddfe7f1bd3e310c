/*
 * Wraps the RadGalleryItem children of the enclosing RadRibbonGallery into rows, left to right.
 * Header items are shown only while the gallery is open, and each takes the full width, so it sits
 * on its own row. Measure reports the full available width and the summed row heights. Arrange
 * repeats the same wrapping against a width capped at that desired width. Without a
 * RadRibbonGallery ancestor, no child is measured or arranged and the height is 0.
 */
namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// RibbonGalleryPanel class.
    /// </summary>
    public class RibbonGalleryPanel : Panel
    {
        /// <summary>
        /// MeasureOverride.
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns>
        /// The size.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            var ribbonGallery = this.ParentOfType<RadRibbonGallery>();
            var isOpen = ribbonGallery != null ? ribbonGallery.IsOpen : false;
            var availableWidth = availableSize.Width;
            var ribbonWidth = 0.0d;
            var totalHeight = 0.0d;
            var currentRowHeight = 0.0d;

            if (ribbonGallery != null)
            {
                foreach (RadGalleryItem item in this.Children.OfType<RadGalleryItem>())
                {
                    if (item.IsHeader) 
                    {
                        // When the gallery is closed, a header is still measured, then collapsed
                        // and skipped.
                        if (!isOpen)
                        {
                            item.Measure(availableSize);
                            item.Visibility = Visibility.Collapsed;
                            continue;
                        }
                        item.Visibility = Visibility.Visible;
                    }
                    item.Measure(availableSize);
                    // Example: width 100 and items 40, 40, 40 with height 20 each: the third
                    // overflows and starts a second row, so the height is 40.
                    var itemWidth = item.IsHeader ? availableSize.Width : item.DesiredSize.Width;
                    if ((ribbonWidth + itemWidth) > availableWidth)
                    {
                        // The first item of a row is kept even when it alone exceeds the width.
                        totalHeight += currentRowHeight;
                        ribbonWidth = 0.0d;
                        currentRowHeight = 0.0d;
                    }
                    ribbonWidth += itemWidth;
                    currentRowHeight = Math.Max(currentRowHeight, item.DesiredSize.Height);
                }
            }
            
            return new Size(availableSize.Width, totalHeight + currentRowHeight);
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
            var ribbonGallery = this.ParentOfType<RadRibbonGallery>();
            var isOpen = ribbonGallery != null ? ribbonGallery.IsOpen : false;
            // Capping at DesiredSize makes the row breaks match those found in MeasureOverride.
            var availableWidth = (finalSize.Width > this.DesiredSize.Width) ? this.DesiredSize.Width : finalSize.Width;
            var currentWidth = 0.0d;
            var currentTotalHeight = 0.0d;
            var currentHeight = 0.0d;

            if (ribbonGallery != null)
            {
                foreach (RadGalleryItem item in this.Children.OfType<RadGalleryItem>())
                {
                    // Headers are arranged only while the gallery is open; otherwise they were
                    // collapsed during measure.
                    if (!item.IsHeader || isOpen)
                    {
                        var width = item.IsHeader ? finalSize.Width : item.DesiredSize.Width;

                        if ((currentWidth + width) > availableWidth)
                        {
                            currentTotalHeight += currentHeight;
                            currentWidth = 0.0d;
                            currentHeight = 0.0d;
                        }

                        // Items start at the running X within the current row, below all earlier
                        // rows, at their desired size.
                        item.Arrange(new Rect(currentWidth, currentTotalHeight, width, item.DesiredSize.Height));
                        currentWidth += width;
                        currentHeight = Math.Max(currentHeight, item.DesiredSize.Height);
                    }
                }
            }

            return new Size(availableWidth, finalSize.Height);
        }
    }
}
