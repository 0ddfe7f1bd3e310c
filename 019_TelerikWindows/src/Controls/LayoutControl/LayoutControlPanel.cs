using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// The items panel of a layout group: it lays the children out in a row or a column, as the group's
    /// Orientation says, through the horizontal or vertical strategy, numbers them in the order it placed
    /// them (ArrangeIndex) and reports each arrange.
    /// </summary>
    public class LayoutControlPanel : Panel
    {
        /// <summary>
        /// Raised (bubbling) after the panel arranged its children.
        /// </summary>
        public static readonly RoutedEvent ArrangedEvent =
            EventManager.RegisterRoutedEvent("Arranged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LayoutControlPanel));

        /// <summary>
        /// The place of a child in the order the panel arranged it.
        /// </summary>
        public static readonly DependencyProperty ArrangeIndexProperty =
            DependencyProperty.RegisterAttached("ArrangeIndex", typeof(int), typeof(LayoutControlPanel), new PropertyMetadata(-1));

        private LayoutControlPanelStrategy strategy;

        public static int GetArrangeIndex(DependencyObject element)
        {
            return (int)element.GetValue(ArrangeIndexProperty);
        }

        public static void SetArrangeIndex(DependencyObject element, int value)
        {
            element.SetValue(ArrangeIndexProperty, value);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            LayoutControlGroupBase group = ItemsControl.GetItemsOwner(this) as LayoutControlGroupBase;
            bool horizontal = group != null && group.Orientation == Orientation.Horizontal;
            if (horizontal ? !(this.strategy is HorizontalLayoutControlPanelStrategy) : !(this.strategy is VerticalLayoutControlPanelStrategy))
            {
                this.strategy = horizontal ? (LayoutControlPanelStrategy)new HorizontalLayoutControlPanelStrategy() : new VerticalLayoutControlPanelStrategy();
            }

            return this.strategy.Measure(this.InternalChildren.OfType<FrameworkElement>().ToList(), availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Size size = this.strategy != null ? this.strategy.Arrange(finalSize) : finalSize;
            this.RaiseEvent(new RoutedEventArgs(ArrangedEvent, this));
            return size;
        }
    }
}
