using System.Windows;

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Marks an element (a row) that a drag is over, so that its style can show it as the drop target.
    /// </summary>
    public static class MouseOverDragAndDropBehavior
    {
        public static readonly DependencyProperty IsDragOverProperty =
            DependencyProperty.RegisterAttached("IsDragOver", typeof(bool), typeof(MouseOverDragAndDropBehavior), new PropertyMetadata(false));

        public static bool GetIsDragOver(DependencyObject element)
        {
            return (bool)element.GetValue(IsDragOverProperty);
        }

        public static void SetIsDragOver(DependencyObject element, bool value)
        {
            element.SetValue(IsDragOverProperty, value);
        }
    }
}
