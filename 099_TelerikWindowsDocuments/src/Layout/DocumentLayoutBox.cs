/*
 * Lays out a whole document as a vertical stack of child boxes and drives the measure and arrange
 * passes for the document tree. Measuring first re-indexes children and sorts list paragraphs,
 * then merges containers. It then measures each child with a bounded width and the maximum
 * document height, summing their heights into currentY; in paged mode it also marks sections that
 * start partway down a page. Arranging places children top to bottom at the running sum of their
 * desired heights, in parallel batches when there are many, then repairs the caret and notifies
 * the document. UpdateLayout repeats both passes with the last constraint.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents a root <see cref="LayoutBox"/> and directly contains content <see cref="LayoutBox"/>s.
    /// </summary>
    public class DocumentLayoutBox : LayoutBox
    {
        /// <summary>
        /// The document passed to the constructor; caret, layout mode and sections are read from
        /// it, while AssociatedDocument comes from the associated element instead.
        /// </summary>
        private readonly RadDocument ownerDocument;
        /// <summary>
        /// Size used by the last measure pass after GetAvailableSizeByLayoutMode adjusted it;
        /// starts empty.
        /// </summary>
        private SizeF previousMeasureSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentLayoutBox"/> class.
        /// </summary>
        public DocumentLayoutBox(RadDocument ownerDocument)
            : base(ownerDocument)
        {
            // The structure collection is created first because the children collection is built
            // on top of it.
            this.DocumentCollection = new DocumentStructureCollection(this);

            this.CreateChildrenCollection(this.DocumentCollection);
            this.ownerDocument = ownerDocument;
            this.previousMeasureSize = SizeF.Empty;
            // The root sits at level 0 of the layout tree.
            this.TreeLevel = 0;
        }

        /// <summary>
        /// Cleared at the start of each internal measure pass, right after containers are merged.
        /// </summary>
        internal bool ContainersMerged { get; set; }

        /// <summary>
        /// Layout mode recorded by the latest measure pass.
        /// </summary>
        internal DocumentLayoutMode? PrevoiusLayoutMode { get; private set; }

        internal override bool ShouldInterruptCreateNewFragment
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc/>
        public override bool HasVisualRepresentation
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc/>
        protected override bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the owner <see cref="RadDocument"/>
        /// </summary>
        public RadDocument OwnerDocument
        {
            get
            {
                return this.ownerDocument;
            }
        }

        /// <summary>
        /// Gets the associated <see cref="RadDocument"/>.
        /// </summary>
        public RadDocument AssociatedDocument
        {
            get
            {
                return this.AssociatedDocumentElement as RadDocument;
            }
        }

        /// <summary>
        /// Reset to null at the start of each internal measure pass.
        /// </summary>
        internal LayoutBox LastParagraphFromPreviousSection { get; set; }

        internal SectionLayoutBox LastMeasuredSectionBox { get; set; }

        /// <inheritdoc/>
        public override LayoutElement CreateLayoutElement()
        {
            // The root box cannot be copied as a layout element; any request to do so throws.
            throw new InvalidOperationException("Cannot have two DocumentLayoutBoxes");
        }

        /// <summary>
        /// Paged mode always measures against MAX_DOCUMENT_SIZE. Other modes keep the given size
        /// but cap it: an infinite height becomes the maximum height, and a width above the maximum
        /// is clamped. For example, (Infinity, Infinity) in a non-paged mode becomes
        /// MAX_DOCUMENT_SIZE in both dimensions.
        /// </summary>
        private SizeF GetAvailableSizeByLayoutMode(SizeF availableSize)
        {
            SizeF measureSize;
            if (this.OwnerDocument.LayoutMode != DocumentLayoutMode.Paged)
            {
                measureSize = availableSize;

                if (float.IsPositiveInfinity(measureSize.Height))
                {
                    measureSize.Height = RadDocument.MAX_DOCUMENT_SIZE.Height;
                }

                if (measureSize.Width > RadDocument.MAX_DOCUMENT_SIZE.Width)
                {
                    measureSize.Width = RadDocument.MAX_DOCUMENT_SIZE.Width;
                }
            }
            else
            {
                measureSize = RadDocument.MAX_DOCUMENT_SIZE;
            }

            return measureSize;
        }

        /// <summary>
        /// Updates the whole layout of the document with PreviousConstraint.
        /// </summary>
        public void UpdateLayout()
        {
            // Reuses the constraint and arrange rectangle of the previous pass, so it repeats the
            // last layout against the current content.
            this.Measure(this.PreviousConstraint);
            var arrangeRect = this.GetProperArrangeRect(this);
            this.Arrange(arrangeRect);
        }

        /// <summary>
        /// A root element is moved to the origin, and any dimension whose last measure constraint
        /// was infinite takes the desired size instead, so arranging never receives an infinite
        /// width or height. Elements with a parent keep their previous rectangle unchanged.
        /// </summary>
        private RectangleF GetProperArrangeRect(LayoutElement element)
        {
            var arrangeRect = element.PreviousArrangeRect;
            if (element.Parent == null)
            {
                arrangeRect.Y = arrangeRect.X = 0;
                if (float.IsPositiveInfinity(element.PreviousConstraint.Width))
                {
                    arrangeRect.Width = element.DesiredSize.Width;
                }

                if (float.IsPositiveInfinity(element.PreviousConstraint.Height))
                {
                    arrangeRect.Height = element.DesiredSize.Height;
                }
            }

            return arrangeRect;
        }

        /// <inheritdoc/>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // A document with no child boxes gets an empty Section added to its model, so there is
            // always a section to lay out.
            if (!this.ChildLayoutBoxes.HasChildren)
            {
                this.AssociatedDocument.Sections.Add(new Section());
            }

            // The flag stays true for both passes below and is cleared in finally, even if
            // measuring throws.
            this.IsMeasureInProgress = true;
            try
            {
                var provisionalSize = this.MeasureOverrideInternal(availableSize);
                // Measuring can change note content; when the notes cache reports a change, the
                // layout is measured once more and that second result is returned.
                bool needsUpdate = this.AssociatedDocument.UpdateNotesCacheAfterMeasure();
                if (needsUpdate)
                {
                    provisionalSize = this.MeasureOverrideInternal(availableSize);
                }

                return provisionalSize;
            }
            finally
            {
                this.IsMeasureInProgress = false;
            }
        }

        /// <summary>
        /// Gets whether the document is being measured now.
        /// </summary>
        internal bool IsMeasureInProgress { get; private set; }

        private SizeF MeasureOverrideInternal(SizeF availableSize)
        {
            this.LastMeasuredSectionBox = null;
            this.LastParagraphFromPreviousSection = null;

            SizeF measureSize = this.GetAvailableSizeByLayoutMode(availableSize);
            // currentY accumulates the total height of the children measured in this pass.
            this.currentY = 0;
            // Child indexes and list paragraph order must be current before any child is measured.
            this.UpdateParagraphInListSorting();

            LayoutBox firstBox = DocumentStructureCollection.GetFirstChild(this);
            if (firstBox != null)
            {
                this.DocumentCollection.MergeContainers(firstBox);
            }

            this.ContainersMerged = false;
            this.previousMeasureSize = measureSize;
            this.PrevoiusLayoutMode = this.AssociatedDocument.LayoutMode;

            float desiredWidth = 0;
            // Slice flags from the previous pass are cleared first, since the loop recomputes them
            // only for sections in paged mode.
            this.ClearSectionSlices();

            // Index given to the next measured child; it is decremented when the previous child is
            // removed, so indexes stay contiguous.
            int childIndex = 0;

            // The root stays on the enumeration stack while its children are measured and is
            // popped after the loop.
            this.DocumentCollection.EnumerationStack.Push(this);
            LayoutBox prevChild = null;
            float currentSectionHeight = 0;
            SizeF currentPageSize = new SizeF();
            foreach (LayoutBox child in this.ChildLayoutBoxes)
            {
                SectionLayoutBox currentSection = child as SectionLayoutBox;
                // In paged mode a section is a slice when the height stacked since the last
                // page-size change does not end on a page boundary. For example, with a page
                // height of 1000 and 1500 already stacked, the remainder is 500, so the section
                // starts mid-page and is a slice; at 2000 the remainder is 0 and it is not. A new
                // page size resets the running height to 0.
                if (currentSection != null && this.AssociatedDocument.LayoutMode == DocumentLayoutMode.Paged)
                {
                    SizeF pageSize = currentSection.AssociatedSection.ActualPageSize;
                    if (currentPageSize != pageSize)
                    {
                        currentPageSize = pageSize;
                        currentSectionHeight = 0;
                    }

                    double remainedHeight = Math.Round(currentSectionHeight % pageSize.Height);
                    currentSection.IsSlice = remainedHeight > 0 && remainedHeight < pageSize.Height;
                }

                // A child flagged for removal is removed only once the next child is reached, and
                // that next child takes over its index.
                if (prevChild != null && prevChild.PendingRemove)
                {
                    childIndex--;
                    DocumentCollection.RemoveChild(prevChild);
                }

                child.ChildIndex = childIndex++;
                child.SetParent(this);
                // Width is limited to the measure size while height is the maximum document
                // height, so children size themselves vertically.
                child.Measure(new SizeF(measureSize.Width, RadDocument.MAX_DOCUMENT_SIZE.Height));
                this.currentY += child.DesiredSize.Height;
                currentSectionHeight += child.DesiredSize.Height;

                // The document is as wide as its widest child.
                desiredWidth = Math.Max(desiredWidth, child.DesiredSize.Width);
                prevChild = child;
            }

            // The last child has no successor in the loop, so its pending removal is checked here.
            if (prevChild != null && prevChild.PendingRemove)
            {
                DocumentCollection.RemoveChild(prevChild);
            }

            DocumentCollection.EnumerationStack.Pop();

            SizeF size = new SizeF(desiredWidth, this.currentY);
            this.AreLayoutBoxesCreatedFromContent = true;
            this.UpdateGlobalProperties();

            return size;
        }

        /// <summary>
        /// Only paged layout uses slices, so other modes leave the flags untouched.
        /// </summary>
        private void ClearSectionSlices()
        {
            if (this.AssociatedDocument.LayoutMode != DocumentLayoutMode.Paged)
            {
                return;
            }

            foreach (LayoutBox child in this.ChildLayoutBoxes)
            {
                SectionLayoutBox sectionBox = child as SectionLayoutBox;
                if (sectionBox != null)
                {
                    sectionBox.IsSlice = false;
                }
            }
        }

        /// <summary>
        /// Does nothing for the root, so no child is removed from it through this path.
        /// </summary>
        internal override void RemoveChildOnCreatingNewFragment(LayoutBox box)
        {
        }

        /// <summary>
        /// Collects every list that has a paragraph in a re-indexed subtree, then sorts each
        /// distinct list once; the HashSet drops duplicates when several paragraphs share a list.
        /// </summary>
        private void UpdateParagraphInListSorting()
        {
            HashSet<DocumentList> documentLists = new HashSet<DocumentList>();
            DocumentLayoutBox.UpdateChildIndexesDownToParagraph(this, documentLists);
            foreach (var documentList in documentLists)
            {
                documentList.EnsureParagraphsAreSorted();
            }
        }

        /// <summary>
        /// Recursion stops at paragraph boxes, which only record their list, and at boxes whose
        /// measure is still valid, whose subtrees keep their indexes; other boxes renumber their
        /// children from 0 in enumeration order.
        /// </summary>
        private static void UpdateChildIndexesDownToParagraph(LayoutBox layoutBox, HashSet<DocumentList> documentLists)
        {
            ParagraphLayoutBox paragraphBox = layoutBox as ParagraphLayoutBox;
            if (paragraphBox != null)
            {
                if (paragraphBox.AssociatedParagraph.IsInList)
                {
                    // Lists are looked up by id in the root document's list manager; an id with no
                    // list is ignored.
                    var documentList = paragraphBox.GetRootDocument().ListManager.GetDocumentListById(paragraphBox.AssociatedParagraph.ListId);
                    if (documentList != null)
                    {
                        documentLists.Add(documentList);
                    }
                }

                return;
            }

            if (layoutBox.IsMeasureValid)
            {
                return;
            }

            int childIndex = 0;
            foreach (LayoutBox child in layoutBox.ChildLayoutBoxes)
            {
                child.ChildIndex = childIndex++;
                UpdateChildIndexesDownToParagraph(child, documentLists);
            }
        }

        internal void UpdateGlobalProperties()
        {
            this.AssociatedDocument.UpdateGlobalProperties();
        }

        /// <inheritdoc/>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            // An empty document arranges nothing and keeps the offered size.
            if (!this.ChildLayoutBoxes.HasChildren)
            {
                return finalSize;
            }

            float linePosition = 0;
            int numberOfThreads;
            int completionPortThreads;
            // Batch size is the thread pool's maximum worker thread count, capped at 64.
            System.Threading.ThreadPool.GetMaxThreads(out numberOfThreads, out completionPortThreads);
            numberOfThreads = Math.Min(64, numberOfThreads);

            List<System.Threading.ManualResetEvent> waitHandles = new List<System.Threading.ManualResetEvent>(numberOfThreads);

            ArrangeTask[] tasks = new ArrangeTask[numberOfThreads];

            int childTaskCount = 0;
            // Parallel arrangement is used only when the last child's index exceeds the processor
            // count; on 8 processors, for example, at least 10 children are needed.
            bool hasMultipleChildren = this.ChildLayoutBoxes.Last != null && this.ChildLayoutBoxes.Last.ChildIndex > Environment.ProcessorCount;

            // Each child's offset is the sum of the desired heights before it, computed here in
            // order, so the tasks do not depend on each other. For example, heights 100, 200 and
            // 50 give offsets 0, 100 and 300 and a final height of 350.
            foreach (LayoutBox child in this.ChildLayoutBoxes)
            {
                if (hasMultipleChildren)
                {
                    childTaskCount++;
                    var handle = new System.Threading.ManualResetEvent(false);
                    waitHandles.Add(handle);
                    tasks[childTaskCount - 1] = new ArrangeTask(child, finalSize, linePosition, handle);
                    // A full batch is run and awaited before the next is filled, so at most
                    // numberOfThreads children are arranged at once.
                    if (childTaskCount == numberOfThreads)
                    {
                        DocumentLayoutBox.RunArrangeTasks(waitHandles, tasks, childTaskCount);
                        childTaskCount = 0;
                        tasks = new ArrangeTask[numberOfThreads];
                        waitHandles.Clear();
                    }
                }
                else
                {
                    child.Arrange(new RectangleF(new PointF(0, linePosition), new SizeF(finalSize.Width, child.DesiredSize.Height)));
                }

                linePosition += child.DesiredSize.Height;
            }

            // Runs the final partial batch; for example, 150 children with a batch size of 64 run
            // as 64, 64 and 22.
            if (childTaskCount > 0)
            {
                DocumentLayoutBox.RunArrangeTasks(waitHandles, tasks, childTaskCount);
            }

            finalSize.Height = linePosition;

            // Arranging can remove the box holding the caret; the caret is then reset before being
            // moved to a leaf position.
            if (this.ownerDocument.CaretPosition.CurrentPositionHandler.Box.IsRemoved)
            {
                this.ownerDocument.CaretPosition.Reset();
            }

            this.ownerDocument.CaretPosition.EnsureLeafPosition();
            // Listeners are notified only after all children and the caret are settled.
            this.ownerDocument.CallOnDocumentArranged();
            return finalSize;
        }

        /// <summary>
        /// Starts one task per queued ArrangeTask and blocks until all finish; Task.WaitAll
        /// rethrows any failure inside an AggregateException.
        /// </summary>
        private static void RunArrangeTasks(List<System.Threading.ManualResetEvent> waitHandles, ArrangeTask[] tasks, int taskCount)
        {
            System.Threading.Tasks.Task[] handles = new System.Threading.Tasks.Task[taskCount];
            for (int i = 0; i < taskCount; i++)
            {
                handles[i] = new System.Threading.Tasks.Task(tasks[i].ArrangeCallback, null);
                handles[i].Start();
            }

            System.Threading.Tasks.Task.WaitAll(handles);
        }

        /// <inheritdoc/>
        protected void CreateLayoutBoxesFromContent(LayoutElementCollection fragmentList)
        {
            // Creates one SectionLayoutBox per section of the owner document, in section order,
            // all sharing this box's structure collection.
            foreach (Section section in this.ownerDocument.Sections)
            {
                SectionLayoutBox sectionBox = new SectionLayoutBox(section, this.DocumentCollection);
                fragmentList.Add(sectionBox);
            }
        }

        /// <summary>
        /// Holds what one child needs to be arranged on a worker thread: the child, its vertical
        /// offset, the final size and the event to signal.
        /// </summary>
        private class ArrangeTask
        {
            private LayoutBox element;
            private float linePosition;
            private System.Threading.ManualResetEvent waitHandle;
            private SizeF finalSize;

            public ArrangeTask(LayoutBox element, SizeF finalSize, float linePosition, System.Threading.ManualResetEvent waitHandle)
            {
                this.element = element;
                this.linePosition = linePosition;
                this.waitHandle = waitHandle;
                this.finalSize = finalSize;
            }

            /// <summary>
            /// Arranges the child at the left edge and its offset, with the full final width and
            /// its own desired height; the event is set in finally, so it is signalled even when
            /// arranging throws.
            /// </summary>
            public void ArrangeCallback(object state)
            {
                try
                {
                    SizeF desiredSize = new SizeF(this.finalSize.Width, this.element.DesiredSize.Height);
                    this.element.Arrange(new RectangleF(new PointF(0, this.linePosition), desiredSize));
                }
                finally
                {
                    this.waitHandle.Set();
                }
            }
        }
    }
}
