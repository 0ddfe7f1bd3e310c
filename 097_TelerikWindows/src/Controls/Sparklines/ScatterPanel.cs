using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// Manages the positioning of a collection of spark data point indicators.
    /// </summary>
    public class ScatterPanel : Panel
    {
        private IVirtualizingFastItemsControl itemsContainer;

        internal IVirtualizingFastItemsControl ItemsContainer
        {
            get
            {
                if (this.itemsContainer == null)
                {
                    // Found once on the first access by walking up the tree, then cached. It stays
                    // null if the panel is not hosted under such a control.
                    this.itemsContainer = SparklineDependencyObjectExtensions.GetParentOfType<IVirtualizingFastItemsControl>(this);
                }

                return this.itemsContainer;
            }
        }

        /// <summary>
        /// The visible X origin as a relative value from 0 to 1, subtracted from each point's
        /// XRelativePoint before scaling.
        /// </summary>
        internal double PanelOffset { get; set; }

        internal double ZoomFactor { get; set; }

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = base.MeasureOverride(availableSize);

            foreach (UIElement child in this.Children)
            {
                // Each child is measured with the whole available size, since points are placed
                // freely anywhere in the panel.
                child.Measure(availableSize);
            }

            return desiredSize;
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override System.Windows.Size ArrangeOverride(Size finalSize)
        {
            Size arrangeResult = base.ArrangeOverride(finalSize);

            // The content width grows with the zoom. For example, finalSize.Width 100, ZoomFactor
            // 4 and PanelOffset 0.25 place XRelativePoint 0.5 at 4 × 100 × 0.25 = 100.
            double width = finalSize.Width * this.ZoomFactor;
            double offset = this.PanelOffset;

            // Only the realized containers are arranged. A child whose DataContext is not a
            // SparklineScatterDataPoint causes a null dereference.
            foreach (FrameworkElement child in this.ItemsContainer.VisibleContainers)
            {
                var dataPoint = child.DataContext as SparklineScatterDataPoint;
                double x = width * (dataPoint.XRelativePoint - offset);
                // The Y axis is flipped so that relative 1 sits at the top. For example, with
                // height 40 and YRelativePoint 0.75, y is 10.
                double y = finalSize.Height - finalSize.Height * dataPoint.YRelativePoint;

                // The variable holds the top-left corner that centers the indicator on the point,
                // not the center itself.
                Point center = new Point(x - child.DesiredSize.Width / 2, y - child.DesiredSize.Height / 2);
                child.Arrange(new Rect(center, child.DesiredSize));
            }

            return arrangeResult;
        }
    }
}
