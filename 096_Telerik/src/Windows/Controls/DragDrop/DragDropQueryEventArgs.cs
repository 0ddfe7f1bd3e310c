using System;
using System.Windows;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// The stage of a drag that RadDragAndDropManager reports to its handlers.
    /// </summary>
    public enum DragStatus
    {
        /// <summary>
        /// A drag is about to start: the source says whether it may and what it carries.
        /// </summary>
        DragQuery,

        /// <summary>
        /// The pointer is over a possible target: the target says whether the drop may happen there.
        /// </summary>
        DropDestinationQuery,

        /// <summary>
        /// The target under the pointer accepts the drop.
        /// </summary>
        DropPossible,

        /// <summary>
        /// The target under the pointer refuses the drop.
        /// </summary>
        DropImpossible,

        /// <summary>
        /// The items were dropped on the target.
        /// </summary>
        DropComplete
    }

    /// <summary>
    /// What a drag carries and shows: set by the source's drag query handler.
    /// </summary>
    public class DragDropOptions
    {
        public DragStatus Status { get; internal set; }

        /// <summary>
        /// The visual that stands for the dragged items.
        /// </summary>
        public object DragCue { get; set; }

        /// <summary>
        /// The data the drag carries to its target.
        /// </summary>
        public object Payload { get; set; }

        /// <summary>
        /// The item (or element) where the drag started.
        /// </summary>
        public FrameworkElement Source { get; internal set; }

        /// <summary>
        /// The item (or element) under the pointer that the items would drop on.
        /// </summary>
        public FrameworkElement Destination { get; internal set; }
    }

    /// <summary>
    /// What RadDragAndDropManager tells a drop target about the drag over it (DropPossible, DropImpossible) and the drop
    /// (DropComplete).
    /// </summary>
    public class DragDropEventArgs : RoutedEventArgs
    {
        public DragDropEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source)
        {
            Options = options;
        }

        public DragDropOptions Options { get; private set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragDropEventArgs>)genericHandler)(genericTarget, this);
        }
    }

    /// <summary>
    /// The query that RadDragAndDropManager raises on the element under the pointer when a drag may start; a handler
    /// fills Options and sets QueryResult to true to let the drag start.
    /// </summary>
    public class DragDropQueryEventArgs : RoutedEventArgs
    {
        public DragDropQueryEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source)
        {
            Options = options;
        }

        public DragDropOptions Options { get; private set; }

        public bool? QueryResult { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragDropQueryEventArgs>)genericHandler)(genericTarget, this);
        }
    }
}
