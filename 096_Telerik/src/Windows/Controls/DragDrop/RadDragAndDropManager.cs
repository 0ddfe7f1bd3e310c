using System.Windows;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Settings of dragging by mouse that the controls share.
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
    }
}
