/*
 * Supplies the list box drag visual and fills in its data context. The constructor creates one
 * DragVisualDataContext that the provider keeps for its lifetime, and
 * ConfigureListBoxDradVisualDataContext writes the target item, the dragged items, their display
 * texts and the drop position into such a context.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.DragDrop.Behaviors
{
    public class ListBoxDragVisualProvider : DefaultDragVisualProvider
    {
        public ListBoxDragVisualProvider()
        {
            this.DataContext = new DragVisualDataContext();
        }



        public DragVisualDataContext DataContext { get; private set; }

        internal override DragVisual GetDragVisual()
        {
            var dragVisual = new ListBoxDragVisual();
            return dragVisual;
        }



        /// <summary>
        /// Fills the context only when the drop target is a RadListBoxItem inside a RadListBox;
        /// otherwise the context is left unchanged. Texts come from the list box's primary text
        /// search text.
        /// </summary>
        internal static void ConfigureListBoxDradVisualDataContext(FrameworkElement dropTarget, FrameworkElement dropItemsControl, System.Collections.IEnumerable draggedItems, Orientation orientation, DragVisualDataContext dragVisualDataContext, Point offset)
        {
            if (dragVisualDataContext != null)
            {
                RadListBoxItem hostItem = dropTarget as RadListBoxItem;
                RadListBox hostItemsControl = dropItemsControl as RadListBox;
                if (hostItem != null && hostItemsControl != null)
                {
                    var dataItem = hostItemsControl.ItemContainerGenerator.ItemFromContainer(hostItem);
                    var dropItemString = Telerik.Windows.Controls.TextSearch.GetPrimaryTextFromItem(hostItemsControl, dataItem);
                    dragVisualDataContext.DropItem = dataItem;
                    dragVisualDataContext.DropItemString = dropItemString;
                    dragVisualDataContext.DraggedItems = draggedItems;
                    // The texts are produced lazily, so draggedItems is enumerated again each time
                    // DraggedItemsStrings is enumerated.
                    dragVisualDataContext.DraggedItemsStrings = GetItemsString(hostItemsControl, draggedItems);
                    // The offset along the panel's orientation is weighed against the target's
                    // height or width.
                    if (orientation == Orientation.Vertical)
                    {
                        dragVisualDataContext.DropPosition = PositionFromOffset(offset.Y, dropTarget.ActualHeight);
                    }
                    else
                    {
                        dragVisualDataContext.DropPosition = PositionFromOffset(offset.X, dropTarget.ActualWidth);
                    }
                }
            }
        }

        private static IEnumerable<string> GetItemsString(RadListBox dropItemsControl, System.Collections.IEnumerable draggedItems)
        {
            foreach (object item in draggedItems)
            {
                string draggedItemString = Telerik.Windows.Controls.TextSearch.GetPrimaryTextFromItem(dropItemsControl, item);
                yield return draggedItemString;
            }
        }

        /// <summary>
        /// An offset up to half the size means Before and anything beyond means After: for an item
        /// 30 high, 15 gives Before and 16 gives After.
        /// </summary>
        private static ItemDropPosition PositionFromOffset(double offsetYOrX, double heightOrWidth)
        {
            if (offsetYOrX <= heightOrWidth / 2.0)
            {
                return ItemDropPosition.Before;
            }
            else
            {
                return ItemDropPosition.After;
            }
        }
    }
}
