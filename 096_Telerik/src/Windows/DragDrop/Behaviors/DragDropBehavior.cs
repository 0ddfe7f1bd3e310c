using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// The rules of a control's drag and drop: which items a drag takes, whether it may start and drop, what a drop
    /// does, and how data from elsewhere becomes items. <typeparamref name="TState"/> is what the control knows of a
    /// drag, <typeparamref name="TItem"/> the type of its items.
    /// </summary>
    public abstract class DragDropBehavior<TState, TItem>
    {
        /// <summary>
        /// The items the drag may take of those the user started it with.
        /// </summary>
        public abstract IEnumerable<TItem> CoerceDraggedItems(TState state);

        public virtual bool CanStartDrag(TState state)
        {
            return true;
        }

        public virtual bool CanDrop(TState state)
        {
            return true;
        }

        public abstract void Drop(TState state);

        public virtual void DragDropCanceled(TState state)
        {
        }

        public virtual void DragDropCompleted(TState state)
        {
        }

        /// <summary>
        /// The items that data dragged from outside the control stands for; none by default.
        /// </summary>
        public virtual IEnumerable<TItem> ConvertDraggedData(object data)
        {
            return Enumerable.Empty<TItem>();
        }
    }
}
