using System;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Settings of dragging by mouse that the controls share, and the older drag query of a drag source.
    /// </summary>
    public static class RadDragAndDropManager
    {
        static RadDragAndDropManager()
        {
            DragStartThreshold = SystemParameters.MinimumHorizontalDragDistance;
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

                var options = new DragDropOptions { Status = DragStatus.DragQuery };
                var query = new DragDropQueryEventArgs(DragQueryEvent, e.OriginalSource, options);
                var source = e.OriginalSource as UIElement ?? element;
                source.RaiseEvent(query);
                if (query.QueryResult == true && options.Payload != null)
                    System.Windows.DragDrop.DoDragDrop(element, options.Payload, DragDropEffects.Copy | DragDropEffects.Move);
            };
        }
    }
}
