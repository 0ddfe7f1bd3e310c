using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Walks of the element tree.
    /// </summary>
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T (visual parent first, else logical parent); null if none.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = GetParentObject(element);
            while (parent != null && !(parent is T))
            {
                parent = GetParentObject(parent);
            }
            return (T)parent;
        }

        public static T GetParent<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.ParentOfType<T>();
        }

        /// <summary>
        /// All visual descendants of type T, depth first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            int count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The direction a panel stacks its children: its Orientation property, vertical for
        /// panels without one.
        /// </summary>
        public static Orientation GetPanelOrientation(this Panel panel)
        {
            var property = panel.GetType().GetProperty("Orientation", typeof(Orientation));
            return property != null ? (Orientation)property.GetValue(panel, null) : Orientation.Vertical;
        }

        /// <summary>
        /// The panel that holds the item containers: the child of the control's ItemsPresenter.
        /// </summary>
        public static Panel GetItemsPanel(this ItemsControl itemsControl)
        {
            ItemsPresenter presenter = itemsControl.ChildrenOfType<ItemsPresenter>().FirstOrDefault();
            return presenter != null && VisualTreeHelper.GetChildrenCount(presenter) > 0 ? VisualTreeHelper.GetChild(presenter, 0) as Panel : null;
        }

        public static T GetItemsPanel<T>(this ItemsControl itemsControl) where T : Panel
        {
            return itemsControl.GetItemsPanel() as T;
        }

        /// <summary>
        /// The first element named so in the element's visual tree (breadth first); null if none.
        /// </summary>
        public static FrameworkElement GetChildByName(this FrameworkElement element, string name)
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    FrameworkElement frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == name)
                    {
                        return frameworkElement;
                    }

                    queue.Enqueue(child);
                }
            }

            return null;
        }

        private static DependencyObject GetParentObject(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject visualParent = VisualTreeHelper.GetParent(element);
                if (visualParent != null)
                {
                    return visualParent;
                }
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }

    /// <summary>
    /// Registration of dependency properties.
    /// </summary>
    public static class DependencyPropertyExtensions
    {
        public static DependencyProperty Register(string name, System.Type propertyType, System.Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata);
        }

        public static DependencyProperty Register(string name, System.Type propertyType, System.Type ownerType, PropertyMetadata metadata, ValidateValueCallback validateValueCallback)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata, validateValueCallback);
        }

        public static DependencyPropertyKey RegisterReadOnly(string name, System.Type propertyType, System.Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, metadata);
        }

        public static DependencyProperty RegisterAttached(string name, System.Type propertyType, System.Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.RegisterAttached(name, propertyType, ownerType, metadata);
        }
    }

    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// True only when the element has a local value of the property, not one from a style, binding default or inheritance.
        /// </summary>
        public static bool IsLocalValueSet(this DependencyObject element, DependencyProperty property)
        {
            return element.ReadLocalValue(property) != DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// Gives an items control's container the style meant for its item.
    /// </summary>
    public static class CustomContainerStyleSelector
    {
        /// <summary>
        /// A container with no style of its own takes the control's ItemContainerStyle, else the style its
        /// ItemContainerStyleSelector picks for the item.
        /// </summary>
        public static void SetContainerStyle(ItemsControl itemsControl, object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element == null || element.IsLocalValueSet(FrameworkElement.StyleProperty))
            {
                return;
            }

            Style style = itemsControl.ItemContainerStyle;
            if (style == null && itemsControl.ItemContainerStyleSelector != null)
            {
                style = itemsControl.ItemContainerStyleSelector.SelectStyle(item, container);
            }

            if (style != null)
            {
                element.Style = style;
            }
        }
    }

    internal static class CollectionTypeComparerHelper
    {
        /// <summary>
        /// True when every item of the second sequence is of a type found among the first's items
        /// (or either is empty).
        /// </summary>
        internal static bool ContainSameTypeItems(IEnumerable first, IEnumerable second)
        {
            if (first == null || second == null)
            {
                return true;
            }
            var types = new HashSet<System.Type>(first.Cast<object>().Where(i => i != null).Select(i => i.GetType()));
            return types.Count == 0 || second.Cast<object>().Where(i => i != null).All(i => types.Contains(i.GetType()));
        }
    }

    internal static class MathUtilities
    {
        private const double Epsilon = 1e-10;

        internal static bool IsCloseToZero(double value)
        {
            return System.Math.Abs(value) < Epsilon;
        }

        /// <summary>
        /// The value kept between min and max; min wins when max is below it.
        /// </summary>
        internal static double Clamp(double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }

        /// <summary>
        /// The point in polar coordinates around the pole: its distance and its angle in degrees (0 to 360),
        /// counterclockwise from the positive x axis; with reverseY the y axis points up (screen y grows down).
        /// </summary>
        internal static System.Tuple<double, double> ToPolarCoordinates(Point point, Point pole, bool reverseY)
        {
            double x = point.X - pole.X;
            double y = reverseY ? pole.Y - point.Y : point.Y - pole.Y;
            double angle = System.Math.Atan2(y, x) * 180 / System.Math.PI;
            if (angle < 0)
            {
                angle += 360;
            }

            return System.Tuple.Create(System.Math.Sqrt((x * x) + (y * y)), angle);
        }

        /// <summary>Whether the value lies within min and max, both included.</summary>
        internal static bool IsInRange(int value, int min, int max)
        {
            return value >= min && value <= max;
        }
    }

    /// <summary>
    /// Scrolls a panel's scroll viewer while something is dragged within ScrollAreaPadding of its
    /// edge, by ScrollStep at most every ScrollStepTime.
    /// </summary>
    public static class ScrollingSettingsBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(ScrollingSettingsBehavior), new PropertyMetadata(false, OnIsEnabledChanged));
        public static readonly DependencyProperty ScrollAreaPaddingProperty = DependencyProperty.RegisterAttached("ScrollAreaPadding", typeof(Thickness), typeof(ScrollingSettingsBehavior), new PropertyMetadata(default(Thickness)));
        public static readonly DependencyProperty ScrollStepProperty = DependencyProperty.RegisterAttached("ScrollStep", typeof(double), typeof(ScrollingSettingsBehavior), new PropertyMetadata(0d));
        public static readonly DependencyProperty ScrollStepTimeProperty = DependencyProperty.RegisterAttached("ScrollStepTime", typeof(System.TimeSpan), typeof(ScrollingSettingsBehavior), new PropertyMetadata(System.TimeSpan.Zero));
        private static readonly DependencyProperty LastStepProperty = DependencyProperty.RegisterAttached("LastStep", typeof(System.DateTime), typeof(ScrollingSettingsBehavior), new PropertyMetadata(System.DateTime.MinValue));

        public static void SetIsEnabled(DependencyObject element, bool value) { element.SetValue(IsEnabledProperty, value); }
        public static bool GetIsEnabled(DependencyObject element) { return (bool)element.GetValue(IsEnabledProperty); }
        public static void SetScrollAreaPadding(DependencyObject element, Thickness value) { element.SetValue(ScrollAreaPaddingProperty, value); }
        public static Thickness GetScrollAreaPadding(DependencyObject element) { return (Thickness)element.GetValue(ScrollAreaPaddingProperty); }
        public static void SetScrollStep(DependencyObject element, double value) { element.SetValue(ScrollStepProperty, value); }
        public static double GetScrollStep(DependencyObject element) { return (double)element.GetValue(ScrollStepProperty); }
        public static void SetScrollStepTime(DependencyObject element, System.TimeSpan value) { element.SetValue(ScrollStepTimeProperty, value); }
        public static System.TimeSpan GetScrollStepTime(DependencyObject element) { return (System.TimeSpan)element.GetValue(ScrollStepTimeProperty); }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                element.AllowDrop = true;
                element.AddHandler(UIElement.PreviewDragOverEvent, new DragEventHandler(OnDragOver), true);
            }
            else
            {
                element.RemoveHandler(UIElement.PreviewDragOverEvent, new DragEventHandler(OnDragOver));
            }
        }

        private static void OnDragOver(object sender, DragEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var scrollViewer = element.ParentOfType<ScrollViewer>();
            var now = System.DateTime.Now;
            if (scrollViewer == null || now - (System.DateTime)element.GetValue(LastStepProperty) < GetScrollStepTime(element))
            {
                return;
            }

            Point position = e.GetPosition(scrollViewer);
            Thickness padding = GetScrollAreaPadding(element);
            double step = GetScrollStep(element);
            if (position.Y < padding.Top) scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - step);
            else if (position.Y > scrollViewer.ActualHeight - padding.Bottom) scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + step);
            if (position.X < padding.Left) scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - step);
            else if (position.X > scrollViewer.ActualWidth - padding.Right) scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + step);
            element.SetValue(LastStepProperty, now);
        }
    }
}
