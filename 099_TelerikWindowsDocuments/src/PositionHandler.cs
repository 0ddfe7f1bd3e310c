/*
 * Abstract base for position handlers, each of which wraps one layout box and moves a position
 * among that box's children. Subclasses supply movement, location, cloning and the step up to a
 * parent handler; equality and hashing depend only on the wrapped box.
 */
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public abstract class PositionHandler
    {
        private LayoutBox box;

        public PositionHandler(LayoutBox box)
        {
            this.box = box;
        }

        public LayoutBox Box
        {
            get
            {
                return this.box;
            }
            protected set
            {
                this.box = value;
            }
        }

        public abstract bool CanMoveToNext { get; }
        public abstract bool CanMoveToPrevious { get; }

        public abstract PointF Location { get; }

        public abstract PositionHandler Clone();
        public abstract void MoveToNext();
        public abstract void MoveToPrevious();
        public abstract void MoveToFirst();
        public abstract void MoveToLast();

        public abstract PositionHandler GetParentHandler();

        /// <summary>
        /// Two handlers are equal when they wrap the same box instance, whatever their type or
        /// current child; ReferenceEquals ignores any operator overload on LayoutBox.
        /// </summary>
        public override bool Equals(object obj)
        {
            PositionHandler handler = obj as PositionHandler;

            if (handler == null)
            {
                return false;
            }

            // Do not change to !=
            if (ReferenceEquals(handler.box, this.box))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Needs a non-null box, and stays consistent with Equals because both depend only on
            // the box.
            return this.box.GetHashCode();
        }
    }
}
