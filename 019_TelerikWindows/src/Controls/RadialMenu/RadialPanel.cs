/*
 * Stacks all children on top of each other, each centered in a box as large as the biggest desired
 * width and height. Measuring offers each child the whole available size, and arranging reads the
 * resulting desired sizes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.RadialMenu
{
    public class RadialPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (var element in this.Children.OfType<UIElement>())
            {
                element.Measure(availableSize);
            }

            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var children = this.Children.OfType<UIElement>();
            // DefaultIfEmpty(0) stops Max from throwing when there are no children, which gives a
            // 0 by 0 box.
            var maxHeight = children.Select(c => c.DesiredSize.Height).DefaultIfEmpty(0).Max();
            var maxWidth = children.Select(c => c.DesiredSize.Width).DefaultIfEmpty(0).Max();

            finalSize = new Size(maxWidth, maxHeight);

            foreach (var element in children)
            {
                if (element.DesiredSize.IsEmpty)
                {
                    element.Arrange(new Rect(0, 0, element.DesiredSize.Width, element.DesiredSize.Height));
                }
                else
                {
                    // Offsets are rounded to whole pixels: a box 200 wide and a child 51 wide give
                    // (200 - 51) / 2 = 74.5, which Math.Round's default to-even rounding turns
                    // into 74.
                    element.Arrange(new Rect(
                        Math.Round((finalSize.Width - element.DesiredSize.Width) / 2),
                        Math.Round((finalSize.Height - element.DesiredSize.Height) / 2),
                        element.DesiredSize.Width,
                        element.DesiredSize.Height));
                }
            }

            // The base returns the size passed in, so the panel reports the largest child's box.
            return base.ArrangeOverride(finalSize);
        }
    }
}
