namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents the panel which contains the title of the ribbon's window.
    /// </summary>
    public class WindowTitlePanel : Panel
    {
        /// <summary>
        /// When implemented in a derived class, measures the size in layout required for child elements.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        /// <returns>
        /// The size that this <see cref="T:System.Windows.Controls.Panel"/> determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            var desiredSize = new Size();

            double height = 0d;
            double availableWidth = availableSize.Width;
            // Each child is measured only against the width left by the children before it, so
            // later children get less space and the remaining width never drops below zero.
            foreach (FrameworkElement frameworkElement in this.Children)
            {
                frameworkElement.Measure(new Size(availableWidth, availableSize.Height));
                desiredSize.Width += frameworkElement.DesiredSize.Width;
                availableWidth -= frameworkElement.DesiredSize.Width;
                availableWidth = Math.Max(0, availableWidth);
                height = Math.Max(height, frameworkElement.DesiredSize.Height);
            }

            desiredSize.Height = height;
            // An unbounded width measure can give an infinite or NaN total; such a total is
            // reported as 0 because layout cannot use it as a desired size.
            desiredSize.Width = double.IsNaN(desiredSize.Width) || double.IsInfinity(desiredSize.Width) ? 0 : desiredSize.Width;
            desiredSize.Height = double.IsNaN(desiredSize.Height) || double.IsInfinity(desiredSize.Height) ? 0 : desiredSize.Height;
            return desiredSize;
        }

        /// <summary>
        /// When implemented in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.Controls.Panel"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double position = 0;
            foreach (UIElement item in this.Children)
            {
                // Children are placed left to right at their desired widths, with no clipping to
                // finalSize.
                item.Arrange(new Rect(position, 0, item.DesiredSize.Width, finalSize.Height));
                position += item.DesiredSize.Width;
            }

            return finalSize;
        }
    }
}
