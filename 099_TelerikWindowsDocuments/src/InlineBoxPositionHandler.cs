/*
 * Handles the position for a single inline layout box, which has no children to move among. Both
 * CanMove properties are false, MoveToNext, MoveToPrevious and MoveToFirst throw
 * InvalidOperationException, and MoveToLast does nothing. Moving up produces a WordPositionHandler
 * over the same box.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class InlineBoxPositionHandler : PositionHandler
    {
        public InlineBoxPositionHandler(InlineLayoutBox box)
            : base(box)
        {
        }

        /// <summary>
        /// The copy wraps the same inline box.
        /// </summary>
        public InlineBoxPositionHandler(InlineBoxPositionHandler toCopy)
            : this(toCopy.CurrentInline)
        {
        }

        public InlineLayoutBox CurrentInline
        {
            get { return (InlineLayoutBox)this.Box; }
        }

        public override PointF Location
        {
            get
            {
                RectangleF rect = this.Box.ControlBoundingRectangle;
                // Returns the top-left corner of the inline box.
                return new PointF(rect.Left, rect.Top);
            }
        }

        public override bool CanMoveToNext
        {
            get
            {
                return false;
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                return false;
            }
        }

        public override PositionHandler Clone()
        {
            InlineBoxPositionHandler result = new InlineBoxPositionHandler(this);
            return result;
        }

        public override void MoveToNext()
        {
            throw new System.InvalidOperationException();
        }

        public override void MoveToPrevious()
        {
            throw new System.InvalidOperationException();
        }

        public override void MoveToFirst()
        {
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Does nothing instead of throwing, so
        /// ContainerPositionHandler.GetChildPositionHandler(false) can call MoveToLast on an inline
        /// child.
        /// </summary>
        public override void MoveToLast()
        {
        }

        public override PositionHandler GetParentHandler()
        {
            // Each call builds a new WordPositionHandler over this handler's box.
            return new WordPositionHandler(this.Box);
        }

        public override string ToString()
        {
            if (this.CurrentInline != null)
            {
                return this.CurrentInline.AssociatedInline.ToString();
            }

            return base.ToString();
        }
    }
}
