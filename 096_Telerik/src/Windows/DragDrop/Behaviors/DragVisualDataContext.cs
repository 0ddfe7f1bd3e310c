/*
 * View model for the drag visual, holding the drop target item and its text, where the drop lands
 * relative to that item, and the dragged items with their texts. Each setter raises
 * PropertyChanged only when the new value differs from the stored one.
 */
using System.Collections;
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Telerik.Windows.DragDrop.Behaviors
{
    public class DragVisualDataContext : ViewModelBase
    {
        public ItemDropPosition DropPosition
        {
            get { return this.dropPosition; }
            set
            {
                if (this.dropPosition != value)
                {
                    this.dropPosition = value;
                    this.OnPropertyChanged(() => DropPosition);
                }
            }
        }

        public object DropItem
        {
            get { return this.dropItem; }
            set
            {
                // Object and IEnumerable properties compare by reference, so assigning an equal
                // but distinct object still raises the event; the string property compares by
                // value.
                if (this.dropItem != value)
                {
                    this.dropItem = value;
                    this.OnPropertyChanged(() => DropItem);
                }
            }
        }

        public string DropItemString
        {
            get { return this.dropItemString; }
            set
            {
                if (this.dropItemString != value)
                {
                    this.dropItemString = value;
                    this.OnPropertyChanged(() => DropItemString);
                }
            }
        }

        public IEnumerable DraggedItems
        {
            get { return this.draggedItems; }
            set
            {
                if (this.draggedItems != value)
                {
                    this.draggedItems = value;
                    this.OnPropertyChanged(() => DraggedItems);
                }
            }
        }

        public IEnumerable<string> DraggedItemsStrings
        {
            get { return this.draggedItemsStrings; }
            set
            {
                if (this.draggedItemsStrings != value)
                {
                    this.draggedItemsStrings = value;
                    this.OnPropertyChanged(() => DraggedItemsStrings);
                }
            }
        }

        /// <summary>
        /// Backing fields; until set, DropPosition holds the enum's default value and the rest are
        /// null.
        /// </summary>
        private ItemDropPosition dropPosition;
        private object dropItem;
        private IEnumerable draggedItems;
        private string dropItemString;
        private IEnumerable<string> draggedItemsStrings;
    }
}
