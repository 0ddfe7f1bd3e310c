using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Settings of dragging by mouse that the controls share, and the older drag query of a drag source with the drop
    /// query and drop info of the targets it passes over.
    /// </summary>
    public static class RadDragAndDropManager
    {
        static RadDragAndDropManager()
        {
            DragStartThreshold = SystemParameters.MinimumHorizontalDragDistance;
            // The system drag over and drop reach the element under the pointer first (bubbling, even when handled):
            // there the manager asks and tells the drop targets.
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.DragOverEvent, new DragEventHandler(OnSystemDragOver), true);
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.DropEvent, new DragEventHandler(OnSystemDrop), true);
        }

        // The options of the drag that runs (the system drag and drop is modal: one at a time), and the system event
        // last answered (a class handler is called once for each element on the event's route).
        private static DragDropOptions currentDrag;
        private static RoutedEventArgs lastSystemEvent;

        /// <summary>
        /// Raised (bubbling from the element under the pointer) while a drag passes over it (DragStatus.DropDestinationQuery):
        /// a handler that sets QueryResult to false refuses the drop there.
        /// </summary>
        public static readonly RoutedEvent DropQueryEvent = EventManager.RegisterRoutedEvent(
            "DropQuery", RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        /// <summary>
        /// Raised (bubbling from the element under the pointer) after each drop query with DropPossible or
        /// DropImpossible, and with DropComplete when the items are dropped where the query allowed it.
        /// </summary>
        public static readonly RoutedEvent DropInfoEvent = EventManager.RegisterRoutedEvent(
            "DropInfo", RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        /// <summary>
        /// Marks an element as a drop target of the manager's drags (a grid's row, for one): the drop query and info
        /// name the nearest such element under the pointer as the drag's destination.
        /// </summary>
        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached(
            "AllowDrop", typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false));

        public static bool GetAllowDrop(DependencyObject element)
        {
            return (bool)element.GetValue(AllowDropProperty);
        }

        public static void SetAllowDrop(DependencyObject element, bool value)
        {
            element.SetValue(AllowDropProperty, value);
        }

        // The nearest drop target (AllowDrop) or item container (a list item) that holds the element, else the element
        // itself.
        private static FrameworkElement ItemOf(DependencyObject element)
        {
            return new[] { element }.Concat(element.GetParents()).OfType<FrameworkElement>()
                .FirstOrDefault(e => GetAllowDrop(e) || System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(e) != null)
                ?? element as FrameworkElement;
        }

        private static void OnSystemDragOver(object sender, DragEventArgs e)
        {
            UIElement target = e.OriginalSource as UIElement;
            if (currentDrag == null || target == null || ReferenceEquals(e, lastSystemEvent))
                return;
            lastSystemEvent = e;

            currentDrag.Destination = ItemOf(target);
            currentDrag.Status = DragStatus.DropDestinationQuery;
            var query = new DragDropQueryEventArgs(DropQueryEvent, target, currentDrag);
            target.RaiseEvent(query);

            currentDrag.Status = query.QueryResult == false ? DragStatus.DropImpossible : DragStatus.DropPossible;
            target.RaiseEvent(new DragDropEventArgs(DropInfoEvent, target, currentDrag));
            e.Effects = currentDrag.Status == DragStatus.DropPossible ? e.AllowedEffects : DragDropEffects.None;
            e.Handled = true;
        }

        private static void OnSystemDrop(object sender, DragEventArgs e)
        {
            UIElement target = e.OriginalSource as UIElement;
            if (currentDrag == null || target == null || ReferenceEquals(e, lastSystemEvent))
                return;
            lastSystemEvent = e;

            if (currentDrag.Status != DragStatus.DropPossible)
                return;
            currentDrag.Destination = ItemOf(target);
            currentDrag.Status = DragStatus.DropComplete;
            target.RaiseEvent(new DragDropEventArgs(DropInfoEvent, target, currentDrag));
            e.Handled = true;
        }

        /// <summary>
        /// How far the pointer must move (across or down) from where it was pressed before a drag starts.
        /// </summary>
        public static double DragStartThreshold { get; set; }

        /// <summary>
        /// Whether drags run as the system's drag and drop (they always do here: the setting is kept for its callers).
        /// </summary>
        public static bool EnableNativeDrag { get; set; }

        /// <summary>
        /// Raised (bubbling from the element under the pointer) when the pointer, pressed, has moved past
        /// DragStartThreshold: a handler answers whether the drag starts and what it carries.
        /// </summary>
        public static readonly RoutedEvent DragQueryEvent = EventManager.RegisterRoutedEvent(
            "DragQuery", RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        private static readonly DependencyProperty DragStartPointProperty = DependencyProperty.RegisterAttached(
            "DragStartPoint", typeof(Point?), typeof(RadDragAndDropManager), new PropertyMetadata(null));

        /// <summary>
        /// Makes the element a drag source: the handler is asked (DragStatus.DragQuery) when a drag starts in it, and a
        /// drag whose query answers true with a payload runs as a system drag and drop of the payload.
        /// </summary>
        public static void AddDragQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            var element = target as UIElement;
            if (element == null)
                return;
            element.AddHandler(DragQueryEvent, handler);
            element.PreviewMouseLeftButtonDown += (s, e) => element.SetValue(DragStartPointProperty, e.GetPosition(element));
            element.PreviewMouseLeftButtonUp += (s, e) => element.ClearValue(DragStartPointProperty);
            element.PreviewMouseMove += (s, e) =>
            {
                var start = (Point?)element.GetValue(DragStartPointProperty);
                if (start == null || e.LeftButton != MouseButtonState.Pressed)
                    return;
                Vector moved = e.GetPosition(element) - start.Value;
                if (Math.Abs(moved.X) < DragStartThreshold && Math.Abs(moved.Y) < DragStartThreshold)
                    return;
                element.ClearValue(DragStartPointProperty);

                var source = e.OriginalSource as UIElement ?? element;
                var options = new DragDropOptions { Status = DragStatus.DragQuery, Source = ItemOf(source) };
                var query = new DragDropQueryEventArgs(DragQueryEvent, e.OriginalSource, options);
                source.RaiseEvent(query);
                if (query.QueryResult == true && options.Payload != null)
                {
                    currentDrag = options;
                    try
                    {
                        System.Windows.DragDrop.DoDragDrop(element, options.Payload, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                    finally
                    {
                        currentDrag = null;
                        lastSystemEvent = null;
                    }
                }
            };
        }
    }
}
