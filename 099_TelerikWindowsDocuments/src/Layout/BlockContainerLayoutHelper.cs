/*
 * Tracks floating blocks while a block container measures its children, using two maps in the
 * shared measure context: BlocksPositions holds child block positions and FloatingBoxesPositions
 * holds floating box positions. As each child paragraph is measured, ProcessChildFloatingBlocks
 * records positions for floating boxes not seen before. In paged layout, when a floating box that
 * affects layout starts above the current block, it invalidates the earlier blocks so they are
 * measured again. After measuring, CheckAllFloatingBlocksAreIncluded drops floating boxes that no
 * child paragraph still owns and measures again with floating positions fixed.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    internal class BlockContainerLayoutHelper
    {
        private readonly LayoutBox associatedBox;
        private readonly BlockContainerLayoutBoxMeasureContext measureContext;
        private readonly IBlockContainerLayoutBox blockContainerLayoutBox;

        public BlockContainerLayoutHelper(LayoutBox box, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            this.associatedBox = box;
            // The box must implement IBlockContainerLayoutBox, otherwise this cast throws
            // InvalidCastException.
            this.blockContainerLayoutBox = (IBlockContainerLayoutBox)box;
            this.measureContext = measureContext;
        }

        /// <summary>
        /// Returns the floating box's rectangle relative to its paragraph: the offset is the
        /// floating position minus the paragraph position, and the size is the floating box's
        /// desired size. E.g. a floating box at (120, 300) and a paragraph at (100, 250) give X 20
        /// and Y 50.
        /// </summary>
        public RectangleF GetFloatingBoxLayoutRect(FloatingBlockLayoutBox floatingBox, ParagraphLayoutBox paragraphBox)
        {
            // Clones are replaced by their source boxes before the dictionary lookups, so the
            // source entries are used; a box with no entry throws KeyNotFoundException.
            paragraphBox = paragraphBox.IsClone ? (ParagraphLayoutBox)paragraphBox.SourceLayoutBox : paragraphBox;
            PointF paragraphPos = this.measureContext.BlocksPositions[paragraphBox];
            floatingBox = floatingBox.IsClone ? (FloatingBlockLayoutBox)floatingBox.SourceLayoutBox : floatingBox;
            PointF flaotingBoxPos = this.measureContext.FloatingBoxesPositions[floatingBox];
            RectangleF result = new RectangleF(
                flaotingBoxPos.X - paragraphPos.X,
                flaotingBoxPos.Y - paragraphPos.Y,
                floatingBox.DesiredSize.Width,
                floatingBox.DesiredSize.Height);
            return result;
        }

        public IEnumerable<FloatingBlockLayoutBox> GetFloatingBlocks()
        {
            return this.measureContext.FloatingBoxesPositions.Keys;
        }

        /// <summary>
        /// Yields floating boxes that affect layout and whose bottom edge, including the bottom
        /// margin, is at or below the container's top. E.g. Y 100, height 50 and bottom margin 10
        /// reach 160, so the box counts for a container at Y 160 but not at Y 161. The query is
        /// lazy and reads the dictionary only when enumerated.
        /// </summary>
        public IEnumerable<FloatingBlockLayoutBox> GetFloatingBlocksAffectingLayout(LayoutBox containerBox)
        {
            PointF containerPos = this.measureContext.BlocksPositions[containerBox];
            IEnumerable<FloatingBlockLayoutBox> result = this.measureContext.FloatingBoxesPositions
                .Where((pair) => pair.Key.AssociatedFloatingBlock.AffectsLayout &&
                                 pair.Value.Y + pair.Key.DesiredSize.Height + pair.Key.AssociatedFloatingBlock.Margin.Bottom >= containerPos.Y)
                .Select((p) => p.Key);
            return result;
        }

        /// <summary>
        /// Floating boxes recorded in the context but no longer owned by any child paragraph are
        /// removed, and the container is measured again with AreFloatingBlocksFixed set, so
        /// ProcessChildFloatingBlocksInternal records no new boxes during that pass. Fragmentation
        /// stays suspended for the whole call, including the repeated measure.
        /// </summary>
        public void CheckAllFloatingBlocksAreIncluded(SizeF availableSize)
        {
            this.measureContext.IsFragmentationSuspended = true;
            List<FloatingBlockLayoutBox> unincludedFloatingBoxes = new List<FloatingBlockLayoutBox>(this.measureContext.FloatingBoxesPositions.Keys);
            foreach (LayoutBox childBox in this.associatedBox.ChildLayoutBoxes)
            {
                ParagraphLayoutBox paragraphBox = childBox as ParagraphLayoutBox;
                if (paragraphBox != null)
                {
                    foreach (FloatingBlockLayoutBox child in paragraphBox.GetChildFloatingBoxes())
                    {
                        unincludedFloatingBoxes.Remove(child);
                    }
                }
            }

            if (unincludedFloatingBoxes.Count > 0)
            {
                // Every child is invalidated first, so none keeps a layout computed around the
                // removed boxes.
                this.InvalidateAllChildren();
                unincludedFloatingBoxes.ForEach((boxToRemove) =>
                {
                    this.measureContext.FloatingBoxesPositions.Remove(boxToRemove);
                });
                this.measureContext.AreFloatingBlocksFixed = true;
                this.measureContext.MeasureCompleted = false;
                this.blockContainerLayoutBox.CallMeasureOverrideInternal(availableSize);
            }

            this.measureContext.IsFragmentationSuspended = false;
        }

        /// <summary>
        /// Called for a child box during measuring. It returns true only when new floating boxes
        /// that affect layout were found and one of them starts above this block in paged layout;
        /// in that case the earlier blocks are invalidated. Otherwise it records this child's index
        /// when new boxes were found. It then invalidates this child if any floating box reaches
        /// down to it, or if it is a paragraph whose layout was affected by floating blocks.
        /// </summary>
        public bool ProcessChildFloatingBlocks(LayoutBox currentBox)
        {
            bool result = false;
            result = this.ProcessChildFloatingBlocksInternal(currentBox);
            if (result)
            {
                if (!this.measureContext.HasFloatingBlocks)
                {
                    this.measureContext.FloatingBoxesPositions.Clear();
                    this.measureContext.BlocksPositions.Clear();
                }

                if (HasFloatingBoxAffectingLayoutOfPreviousBlocks(currentBox, this.measureContext.LastBoxes))
                {
                    this.InvalidatePreviousBoxes(currentBox);
                    return true;
                }
                else
                {
                    this.measureContext.LastBlockWithFloatingBoxesIndex = currentBox.ChildIndex;
                }
            }

            // This check runs even when no new boxes were found, because boxes recorded for
            // earlier paragraphs may still extend down into this one.
            bool affectLayout = this.GetFloatingBlocksAffectingLayout(currentBox).Any();
            ParagraphLayoutBox paragraph = currentBox as ParagraphLayoutBox;
            if (affectLayout || (!affectLayout && paragraph != null && paragraph.IsLayoutAffectedByFloatingBlocks))
            {
                currentBox.InvalidateMeasure();
            }

            return false;
        }

        /// <summary>
        /// Only paged layout is checked; any other layout mode returns false, while a missing root
        /// document still lets the check run. A box counts when its Y minus its top margin lies
        /// above the block's Y.
        /// </summary>
        private bool HasFloatingBoxAffectingLayoutOfPreviousBlocks(LayoutBox containerBox, IEnumerable<FloatingBlockLayoutBox> flaotingBoxes)
        {
            var document = this.associatedBox.GetRootDocument();
            if (document != null && document.LayoutMode != DocumentLayoutMode.Paged)
            {
                return false;
            }

            var blockPosition = this.measureContext.BlocksPositions[containerBox];
            foreach (var item in flaotingBoxes)
            {
                if (item.AssociatedFloatingBlock.AffectsLayout)
                {
                    var floatingBoxY = this.measureContext.FloatingBoxesPositions[item].Y - item.AssociatedFloatingBlock.Margin.Top;
                    if (floatingBoxY < blockPosition.Y)
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Returns false at once when floating blocks are fixed or the child is not a paragraph.
        /// Each floating child is measured against the maximum document size. Only boxes not yet in
        /// the map get a position, computed from the paragraph's position, so a box keeps its first
        /// position across passes.
        /// </summary>
        private bool ProcessChildFloatingBlocksInternal(LayoutBox currentBox)
        {
            if (this.measureContext.AreFloatingBlocksFixed)
            {
                return false;
            }

            ParagraphLayoutBox paragraphBox = currentBox as ParagraphLayoutBox;
            if (paragraphBox == null)
            {
                return false;
            }

            bool shouldCauseNewLayoutPass = false;
            // The floating boxes are copied into a list so that this same set can be stored as
            // LastBoxes when a new pass is needed.
            List<FloatingBlockLayoutBox> currentBoxes = new List<FloatingBlockLayoutBox>(paragraphBox.GetChildFloatingBoxes());
            foreach (FloatingBlockLayoutBox floatingBlockBox in currentBoxes)
            {
                floatingBlockBox.Measure(RadDocument.MAX_DOCUMENT_SIZE);
                if (!this.measureContext.FloatingBoxesPositions.ContainsKey(floatingBlockBox))
                {
                    PointF floatingBlockPosition = FloatingBlockPositionCalculator.CalculateFloatingBlockPosition(
                        floatingBlockBox, this.measureContext.BlocksPositions[paragraphBox],
                        this.associatedBox, this.measureContext);

                    this.measureContext.FloatingBoxesPositions[floatingBlockBox] = floatingBlockPosition;

                    shouldCauseNewLayoutPass = shouldCauseNewLayoutPass || this.ShouldCauseNewLayoutPass(floatingBlockBox);
                }
            }

            if (shouldCauseNewLayoutPass)
            {
                this.measureContext.LastBoxes = currentBoxes;
            }

            return shouldCauseNewLayoutPass;
        }

        private bool ShouldCauseNewLayoutPass(FloatingBlockLayoutBox floatingBlockBox)
        {
            return floatingBlockBox.AssociatedFloatingBlock.AffectsLayout;
        }

        private void InvalidateAllChildren()
        {
            foreach (LayoutBox box in this.associatedBox.ChildLayoutBoxes)
            {
                box.InvalidateMeasure();
            }
        }

        public void InvalidateAffectedChildren(List<FloatingBlockLayoutBox> list)
        {
            foreach (LayoutBox box in this.associatedBox.ChildLayoutBoxes)
            {
                box.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Invalidates every recorded block that lies above the current block or to its left,
        /// skipping removed boxes. E.g. with the current block at (300, 500), blocks at (300, 400)
        /// and (50, 600) are invalidated, but a block at (300, 600) is not.
        /// </summary>
        private void InvalidatePreviousBoxes(LayoutBox currentBox)
        {
            PointF currentBoxPosition = this.measureContext.BlocksPositions[currentBox];
            float currentBoxElementY = currentBoxPosition.Y;
            float currentBoxX = this.measureContext.BlocksPositions[currentBox].X;
            foreach (var pair in this.measureContext.BlocksPositions)
            {
                PointF boxPosition = pair.Value;
                if (boxPosition.Y < currentBoxElementY ||
                    (pair.Value.X < currentBoxX))
                {
                    if (!pair.Key.IsRemoved)
                    {
                        pair.Key.InvalidateMeasure();
                    }
                }
            }
        }

        /// <summary>
        /// Handles a child whose measure is still valid. Footnote markers from a paragraph or table
        /// child are registered with the current section, and if the container cannot grow by the
        /// child's desired height, the child is invalidated and those registrations are undone.
        /// With shouldProcessNotes false, only the height check runs.
        /// </summary>
        public void ProcessChildWithValidMeasure(LayoutBox currentBox, bool shouldProcessNotes = true)
        {
            if (shouldProcessNotes)
            {
                SectionLayoutBox sectionBox = this.associatedBox.GetCurrentSectionBox();
                IEnumerable<NoteStartMarkerLayoutBox> noteBoxes = new NoteStartMarkerLayoutBox[] { };
                if (currentBox is ParagraphLayoutBox)
                {
                    noteBoxes = ((ParagraphLayoutBox)currentBox).GetChildNoteBoxes();
                }
                else if (currentBox is TableLayoutBox)
                {
                    noteBoxes = ((TableLayoutBox)currentBox).GetChildNoteBoxes();
                }

                foreach (var noteBox in noteBoxes)
                {
                    sectionBox.RegisterFootnoteBox(noteBox);
                }

                // Comparing against true means any result other than true is treated as no room.
                if (this.blockContainerLayoutBox.CanGrowVertically(currentBox.DesiredSize.Height) != true)
                {
                    currentBox.InvalidateMeasure();
                    foreach (var noteBox in noteBoxes)
                    {
                        sectionBox.UnregisterFootnoteBox(noteBox);
                    }
                }
            }
            else
            {
                if (this.blockContainerLayoutBox.CanGrowVertically(currentBox.DesiredSize.Height) != true)
                {
                    currentBox.InvalidateMeasure();
                }
            }
        }
    }
}
