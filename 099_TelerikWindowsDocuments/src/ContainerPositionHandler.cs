/*
 * Tracks a current child inside a container layout box and moves it among sibling boxes, snapping
 * each result to a valid caret position through DocumentPosition. Next and previous moves look up
 * a sibling in DocumentStructureCollection and then run the matching valid-position search, and
 * the CanMove properties run the same two steps before any move. GetParentHandler hands control
 * upward by pointing the parent's handler at this box. GetChildPositionHandler hands control
 * downward, first choosing a child with MoveToFirst or MoveToLast when none is set.
 */
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class ContainerPositionHandler : PositionHandler
    {
        /// <summary>
        /// Current child box; it stays null until a constructor, SetChildPosition or a move sets
        /// it, and the CanMove properties treat null as unable to move.
        /// </summary>
        protected LayoutBox childPosition;

        public ContainerPositionHandler(LayoutBox box)
            : base(box)
        {
        }

        public ContainerPositionHandler(LayoutBox box, LayoutBox childBox)
            : base(box)
        {
            this.childPosition = childBox;
        }

        public override bool CanMoveToNext
        {
            get
            {
                // Mirrors MoveToNext: a valid position must exist after the next sibling of the
                // current child.
                return this.childPosition != null && DocumentPosition.GetNextValidPosition(
                    DocumentStructureCollection.GetNextSibling(this.childPosition)) != null;
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                return this.childPosition != null && DocumentPosition.GetPreviousValidPosition(
                    DocumentStructureCollection.GetPreviousSibling(this.childPosition)) != null;
            }
        }

        public override PointF Location
        {
            get
            {
                // Returns the top-left corner of the container itself, whichever child is current.
                return this.Box.ControlBoundingRectangle.Location;
            }
        }

        public override PositionHandler Clone()
        {
            // The clone shares the same boxes but has its own childPosition field, so moving the
            // clone leaves this handler's child unchanged.
            ContainerPositionHandler containerHandler = new ContainerPositionHandler(this.Box, this.childPosition);
            return containerHandler;
        }

        public override void MoveToNext()
        {
            this.childPosition = DocumentStructureCollection.GetNextSibling(this.childPosition);
            this.childPosition = DocumentPosition.GetNextValidPosition(this.childPosition);
        }

        public override void MoveToPrevious()
        {
            this.childPosition = DocumentStructureCollection.GetPreviousSibling(this.childPosition);
            this.childPosition = DocumentPosition.GetPreviousValidPosition(this.childPosition);
        }

        public void SetChildPosition(LayoutBox position)
        {
            // A box that is not a valid position is advanced to the next valid one before it is
            // stored.
            if (!position.IsValidPosition)
            {
                position = DocumentPosition.GetNextValidPosition(position);
            }

            this.childPosition = position;
        }

        public override void MoveToFirst()
        {
            this.childPosition = DocumentStructureCollection.GetFirstChild(this.Box);
            this.childPosition = DocumentPosition.GetNextValidPosition(this.childPosition);
        }

        public override void MoveToLast()
        {
            this.childPosition = DocumentStructureCollection.GetLastChild(this.Box);
            // Searches backwards from the last child, so the result is the last valid position
            // rather than just the last box.
            this.childPosition = DocumentPosition.GetPreviousValidPosition(this.childPosition);
        }

        public override PositionHandler GetParentHandler()
        {
            PositionHandler result = null;

            // A box with no valid parent yields null, which makes PositionHandlerWalker.CanMoveUp
            // false at the top.
            LayoutBox parent = this.Box.ValidParent;

            if (parent != null)
            {
                PositionHandler parentHandler = parent.GetPositionHandler();
                // Pointing the parent's handler at this box lets that handler's next or previous
                // moves continue from here; a non-container parent handler is returned unchanged.
                if (parentHandler is ContainerPositionHandler)
                {
                    ((ContainerPositionHandler)parentHandler).SetChildPosition(this.Box);
                }
                result = parentHandler;
            }

            return result;
        }

        public virtual PositionHandler GetChildPositionHandler(bool first)
        {
            if (this.childPosition != null)
            {
                // With a child already chosen, first=true returns the child's handler as obtained,
                // while first=false also moves that handler to its last position.
                PositionHandler result = this.childPosition.GetPositionHandler();

                if (result != null && !first)
                {
                    result.MoveToLast();
                }

                return result;
            }
            else
            {
                // With no child yet, this handler's own childPosition is set as a side effect
                // before the child handler is built.
                if (first)
                {
                    this.MoveToFirst();
                    if (this.childPosition != null)
                    {
                        return this.childPosition.GetPositionHandler();
                    }
                }
                else
                {
                    this.MoveToLast();
                    if (this.childPosition != null)
                    {
                        PositionHandler result = this.childPosition.GetPositionHandler();
                        result.MoveToLast();
                        return result;
                    }
                }
            }

            return null;
        }
    } 
}
