using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the drag-drop settings in <see cref="RadScheduleView"/>.
    /// </summary>
    public interface IDragDropSettings
    {
        /// <summary>
        /// Gets the <see cref="ScheduleViewDragDropBehavior"/> that States whether RadScheduleView start a drag operation as well as what operations can perform and how.
        /// </summary>
        ScheduleViewDragDropBehavior DragDropBehavior { get; }

        /// <summary>
        /// Gets the <see cref="IDataObjectProvider"/>.
        /// </summary>
        IDataObjectProvider DataObjectProvider { get; }

        /// <summary>
        /// Gets the style of the drag visual element, which is the element that is displayed during a drag-and-drop operation.
        /// </summary>
        Style DragVisualStyle { get; }

        /// <summary>
        /// Gets the data template that is used to display the drag visual element. 
        /// Note that the DragVisualStyle is used if both properties are set.
        /// </summary>
        DataTemplate DragVisualTemplate { get; }

        /// <summary>
        /// Represents the RadScheduleView's use of the DefaultCursors of the TelerikForeignDragDropHost in the associated drag operations.
        /// </summary>
        bool UseDefaultCursorsOnDrag { get; }

        /// <summary>
        /// Represents whether the RadScheduleView's use of drag cues with snapshot of the source and destination RadScheduleView controls.
        /// </summary>
        bool UseSnapshotDragCue { get; }
    }
}
