/*
 * Keeps one current position handler and walks it up and down the handler tree. MoveUp replaces it
 * with the result of GetParentHandler, MoveDown keeps replacing it with a container's
 * GetChildPositionHandler, and MoveUpUntil climbs until a condition holds. A null current handler
 * stops every move and makes both CanMove properties false.
 */
using System;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents
{
    internal class PositionHandlerWalker
    {
        private PositionHandler currentPositionHandler;

        public PositionHandlerWalker(PositionHandlerWalker walker)
        {
            // Clones the handler, so the two walkers do not share one handler.
            this.currentPositionHandler = walker.currentPositionHandler.Clone();
        }

        public PositionHandlerWalker(LayoutBox box)
        {
            // Uses the box's handler as returned, without cloning it.
            this.currentPositionHandler = box.GetPositionHandler();
       }

        public PositionHandlerWalker(PositionHandler positionHandler)
        {
            this.currentPositionHandler = positionHandler.Clone();
        }
               
        public bool CanMoveUp
        {
            get
            {
                // Calls GetParentHandler, which for a container handler also points the parent's
                // handler at this box.
                return this.currentPositionHandler != null && this.currentPositionHandler.GetParentHandler() != null;
            }
        }

        public bool CanMoveDown
        {
            get
            {
                // Only container handlers can go down, though a move can still stop early if the
                // container yields no child.
                return this.currentPositionHandler != null && this.currentPositionHandler is ContainerPositionHandler;
            }
        }

        public PositionHandler CurrentHandler
        {
            get
            {
                return this.currentPositionHandler;
            }

            set
            {
                this.currentPositionHandler = value;
            }
        }

        public void Clear()
        {
            this.currentPositionHandler = null;
        }

        public void MoveUp()
        {
            if (this.currentPositionHandler != null)
            {
                this.currentPositionHandler = this.currentPositionHandler.GetParentHandler();
            }
        }

        public void MoveToFirstLeafPositionHandler()
        {
            // int.MaxValue lets the loop run until a non-container handler or a missing child
            // stops it.
            this.MoveDown(int.MaxValue, true);
        }

        public void MoveToLastLeafPositionHandler()
        {
            this.MoveDown(int.MaxValue, false);
        }

        public void MoveDownFirst(int levels)
        {
            this.MoveDown(levels, true);
        }

        public void MoveDownLast(int levels)
        {
            this.MoveDown(levels, false);
        }

        private void MoveDown(int levels, bool first)
        {
            // Each pass descends one level; a null child ends the walk early, leaving the last
            // container as current.
            while (levels > 0 && this.currentPositionHandler is ContainerPositionHandler)
            {
                levels--;
                ContainerPositionHandler containerPositionHandler = (this.currentPositionHandler as ContainerPositionHandler);
                PositionHandler handler = containerPositionHandler.GetChildPositionHandler(first);

                if (handler == null)
                {
                    return;
                }

                this.currentPositionHandler = handler;
            }
        }

        public void MoveUpUntil(Func<PositionHandler, bool> condition)
        {
            // Stops at the first handler that meets the condition, or at null once the walk passes
            // the topmost handler.
            while (this.currentPositionHandler != null && !condition(this.currentPositionHandler))
            {
                this.MoveUp();
            }
        }
    } 
}
