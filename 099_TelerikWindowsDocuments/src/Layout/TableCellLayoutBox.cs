using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;
using PointF = Telerik.Windows.Documents.Model.PointF;
using RectangleF = Telerik.Windows.Documents.Model.RectangleF;
using SizeF = Telerik.Windows.Documents.Model.SizeF;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Layout box that corresponds to <see cref="TableCell"/>.
    /// </summary>
    public class TableCellLayoutBox : FlowOrderedLayoutBox, IBlockContainerLayoutBox
    {
        private bool isTopContainer;
        private float? verticalHeightRestriction;
        private readonly BlockContainerLayoutHelper layoutHelper;
        private readonly BlockContainerLayoutBoxMeasureContext measureContext;

        /// <summary>
        /// Gets the associated table cell.
        /// </summary>
        public TableCell AssociatedTableCell
        {
            get
            {
                return (TableCell)this.AssociatedDocumentElement;
            }
        }

        /// <summary>
        /// Gets value indicating whether the layout element's children should be clipped to the bounding box of the <see cref="LayoutElement"/>.
        /// </summary>
        /// <value>The value that indicates whether the layout element's children should be clipped to the bounding box of the <see cref="LayoutElement"/>.</value>
        internal override bool ClipChildren
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether the box has visual representation.
        /// </summary>
        public override bool HasVisualRepresentation
        {
            get
            {
                // Only a cell background that is not fully transparent needs drawing.
                return this.AssociatedTableCell.Background.A != 0;
            }
        }

        /// <summary>
        /// Determines whether current container is top one - the base container of the layout tree branch.
        /// </summary>
        public override bool IsTopContainer
        {
            get
            {
                return this.isTopContainer;
            }
        }

        internal float ContentHeight { get; private set; }

        internal bool IsEmptyContainer
        {
            get
            {
                return this.Children.Count == 0;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellLayoutBox" /> class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">Collection of <see cref="LayoutBox" />.</param>
        /// <param name="isFragment">A value indicating whether the currrent instance is a fragment - part of the actual <see cref="LayoutBox" />.</param>
        public TableCellLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment)
            : base(associatedDocumentElement, collection, isFragment)
        {
            // Tree level 4 marks a cell's depth in the layout tree.
            this.TreeLevel = 4;

            this.measureContext = new BlockContainerLayoutBoxMeasureContext();
            this.measureContext.Clear();
            this.layoutHelper = new BlockContainerLayoutHelper(this, this.measureContext);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellLayoutBox" /> class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">Collection of <see cref="LayoutBox" />.</param>
        public TableCellLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : this(associatedDocumentElement, collection, false)
        {
        }

        /// <summary>
        /// Creates a new <see cref="LayoutElement"/> instance.
        /// </summary>
        /// <returns>A new <see cref="LayoutElement"/> instance.</returns>
        public override LayoutElement CreateLayoutElement()
        {
            return new TableCellLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, isFragment: true);
        }

        /// <summary>
        /// Sets the <see cref="IsTopContainer" /> value of this instance.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="verticalHeightRestriction">The vertical height restriction for the associated table cell.</param>
        internal void SetIsTopContainer(bool value, float? verticalHeightRestriction = null)
        {
            this.verticalHeightRestriction = verticalHeightRestriction;
            this.isTopContainer = value;
        }

        /// <summary>
        /// Checks if the block container can grow vertically.
        /// </summary>
        /// <param name="desiredHeight">The desired height.</param>
        /// <returns>True if the block container can grow vertically, False if not.</returns>
        protected override bool? CanGrowVerticallyOverride(float desiredHeight)
        {
            if (this.verticalHeightRestriction.HasValue)
            {
                // When nothing is placed yet and the content alone exceeds the restriction, null
                // signals that the box can never fit, which differs from false, meaning it does
                // not fit here.
                if (this.currentY <= this.AssociatedTableCell.Padding.Vertical && this.currentY + desiredHeight > this.verticalHeightRestriction.Value)
                {
                    return null;
                }

                // Both sides are floored so sub-pixel overshoot does not force a split. For
                // example, 99.6 compared with 99.9 gives 99 <= 99, which fits.
                return Math.Floor(this.currentY + desiredHeight) <= Math.Floor(this.verticalHeightRestriction.Value);
            }

            return true;
        }

        /// <summary>
        /// When implemented in a derived class, calculates the size of the element using the specified available size.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns>The desired size of the element.</returns>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // The box stays on the enumeration stack during measure, and the pop below must always
            // balance this push.
            this.DocumentCollection.EnumerationStack.Push(this);
            this.measureContext.Clear();
            this.measureContext.AvailableSize = availableSize;
            this.measureContext.ContainerSize = this.DesiredSize;

            SizeF desiredSize;
            // Measuring repeats until the pass sees floating blocks settle. A pass that fixes the
            // child count requests another pass.
            do
            {
                desiredSize = this.MeasureOverrideInternal(availableSize);
            }
            while (!this.measureContext.MeasureCompleted);

            RadDocument document = this.GetRootDocument();
            if (document != null && document.LayoutMode == DocumentLayoutMode.Paged && this.measureContext.HasFloatingBlocks)
            {
                this.layoutHelper.CheckAllFloatingBlocksAreIncluded(availableSize);
            }

            this.DocumentCollection.EnumerationStack.Pop();

            return desiredSize;
        }

        protected SizeF MeasureOverrideInternal(SizeF availableSize)
        {
            if (this.IsFirstBox && this.IsLastBox)
            {
                // A cell laid out in a single box must end with a paragraph, so one is added in
                // the table's flow direction when it is missing.
                if (!this.ChildLayoutBoxes.HasChildren || !(this.ChildLayoutBoxes.Last is ParagraphLayoutBox))
                {
                    this.AssociatedDocumentElement.Children.Add(new Paragraph { FlowDirection = this.AssociatedTableCell.Row.Table.FlowDirection });
                }
            }

            this.currentY = this.AssociatedTableCell.Padding.Vertical;
            this.ShouldMoveToNextPage = false;

            SizeF desiredSize = new SizeF();
            int index = 0;
            foreach (LayoutBox child in this.ChildLayoutBoxes)
            {
                // Once the child count is fixed, children from the last block with floating boxes
                // onward move to a new fragment.
                if (this.measureContext.IsChildrenCountFixed && index >= this.measureContext.LastBlockWithFloatingBoxesIndex)
                {
                    this.CreateNewFragment(child);
                    break;
                }

                Block block = (Block)child.AssociatedDocumentElement;
                child.ChildIndex = index++;
                child.SetParent(this);

                // Sizes are clamped to at least 1 so that padding larger than the available space
                // never produces a zero or negative size.
                SizeF contentSize = new SizeF(Math.Max(availableSize.Width - this.AssociatedTableCell.Padding.Horizontal, 1), Math.Max(availableSize.Height - this.AssociatedTableCell.Padding.Vertical, 1));
                float childAvailableWidth = contentSize.Width;
                childAvailableWidth -= block.LeftMargin + block.RightMargin;
                if (child.IsMeasureValid)
                {
                    this.layoutHelper.ProcessChildWithValidMeasure(child, !this.IsTopContainer);
                }
                // The child's position is recorded before floating blocks are processed, because
                // that processing reads the positions.
                this.measureContext.BlocksPositions[child] = new PointF(block.LeftMargin + this.AssociatedTableCell.Padding.Left, this.currentY - this.AssociatedTableCell.Padding.Bottom);

                if (this.layoutHelper.ProcessChildFloatingBlocks(child))
                {
                    // Floating block processing requested a restart, so this pass's size is
                    // discarded and an empty size is returned.
                    return new SizeF();
                }
                else
                {
                    child.Measure(new SizeF(childAvailableWidth, contentSize.Height));
                }

                if (this.IsRemoved)
                {
                    break;
                }

                SizeF childDesiredSize = child.DesiredSize;
                bool? canGrowVertically = this.CanGrowVertically(childDesiredSize.Height);
                if (canGrowVertically != true || canGrowVertically == null)
                {
                    // When a child does not fit, the cell splits before the next sibling. A first
                    // child only splits if it could fit on some page; a null result keeps it here.
                    if (child.ChildIndex > 0)
                    {
                        LayoutBox nextSibling = DocumentStructureCollection.GetNextSibling(child);

                        if (nextSibling == null)
                        {
                            break;
                        }

                        this.CreateNewFragment(nextSibling);
                        break;
                    }
                    else
                    {
                        if (canGrowVertically.HasValue)
                        {
                            this.CreateNewFragment(child);
                            break;
                        }
                    }
                }				

                // currentY starts at the vertical padding, while desiredSize counts only content
                // height.
                this.currentY += child.DesiredSize.Height;
                desiredSize.Height += child.DesiredSize.Height;
            }

            this.ContentHeight = desiredSize.Height;

            desiredSize.Height += this.AssociatedTableCell.Padding.Vertical;
            // currentY is reset so that later CanGrowVertically calls measure from the cell top.
            this.currentY = 0;

            if (!this.IsTopContainer && !this.ShouldMoveToNextPage)
            {
                int rowIndex = this.AssociatedTableCell.GridRowIndex;

                // row could be taller than desired size of containing cell
                // therefore if we can fit the cell in the current page - do not split the containing row and provide row height
                // but match cell box height to row height
                float rowHeight = this.AssociatedTableCell.Row.Table.CalculateCellHeight(rowIndex, this.AssociatedTableCell.RowSpan);

                bool hasNewFragment = this.HasNewFragment();
                if (!hasNewFragment)
                {
                    // The cell itself fits but its row's full height would not, so the cell is
                    // split rather than the whole row being pushed.
                    if (this.CanGrowVertically(desiredSize.Height) == true && this.CanGrowVertically(rowHeight) != true)
                    {
                        this.CreateNewFragment(null);
                        hasNewFragment = true;
                    }
                }

                if (!hasNewFragment)
                {
                    desiredSize.Width = availableSize.Width;
                    // Without a split, the cell stretches to the row height so every cell in the
                    // row matches.
                    desiredSize.Height = Math.Max(rowHeight, desiredSize.Height);
                }
            }

            desiredSize.Width = availableSize.Width;

            if (this.measureContext.IsChildrenCountFixed)
            {
                this.measureContext.MeasureCompleted = true;
            }
            else if (this.measureContext.HasFloatingBlocks && this.ChildLayoutBoxes.Count <= this.measureContext.LastBlockWithFloatingBoxesIndex)
            {
                this.measureContext.IsChildrenCountFixed = true;
                // Floating boxes from the last boxes are dropped before the next fragment is
                // merged back and they are invalidated, so they are placed again on the next pass.
                this.measureContext.LastBoxes.ForEach(box => this.measureContext.FloatingBoxesPositions.Remove(box));

                TableCellLayoutBox nextFragment = DocumentStructureCollection.GetNextAssociatedLayoutBox(this, this.AssociatedTableCell) as TableCellLayoutBox;
                if (nextFragment != null)
                {
                    // The following fragment of the same cell is merged back so that the
                    // fixed-count pass lays the content out again in one box.
                    this.DocumentCollection.MergeTwoLayoutBoxes(this, nextFragment, shouldFinalizeRemoval: false);
                }
                
                this.layoutHelper.InvalidateAffectedChildren(this.measureContext.LastBoxes);
            }
            else
            {
                this.measureContext.MeasureCompleted = true;
            }

            if (this.measureContext.HasFloatingBlocks)
            {
                // Only floating blocks that affect layout extend the cell height down to their
                // bottom edge. With none, the bottom is 0.
                float floatingBottom = this.measureContext.FloatingBoxesPositions
                    .Where(pair => pair.Key.AssociatedFloatingBlock.AffectsLayout)
                    .Select(pair => pair.Value.Y + pair.Key.DesiredSize.Height)
                    .DefaultIfEmpty(0)
                    .Max();

                desiredSize.Height = Math.Max(desiredSize.Height, floatingBottom);
            }

            return desiredSize;
        }

        private bool HasNewFragment()
        {
            TableCellLayoutBox nextSibling = DocumentStructureCollection.GetNextSibling(this) as TableCellLayoutBox;
            // A next sibling that belongs to the same table cell means this cell has already been
            // split.
            if (nextSibling != null && nextSibling.AssociatedTableCell == this.AssociatedTableCell)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When implemented in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement" />.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            //Note: matches the height from MeasureOverrideInternal
            float top = this.CalculateVerticalOffset();

            foreach (LayoutBox child in this.ChildLayoutBoxes)
            {
                Block block = (Block)child.AssociatedDocumentElement;
                // Children are arranged in a stack; each child's width excludes its margins and
                // the cell padding.
                var availableWidth = finalSize.Width - (block.LeftMargin + block.RightMargin + this.AssociatedTableCell.Padding.Horizontal);
                var left = this.AssociatedTableCell.Padding.Left + block.LeftMargin;
                float childWidth;
                left += SectionLayoutBox.GetBlockHorizontalPosition(child, availableWidth, out childWidth);

                child.Arrange(new RectangleF(left, top, childWidth, child.DesiredSize.Height));

                top += child.DesiredSize.Height;
            }

            return this.DesiredSize;
        }

        private float CalculateVerticalOffset()
        {
            float top = this.AssociatedTableCell.Padding.Top;

            //if we have DesiredSize.Height == 0, but have next box in layout cycle - do not adjust for vertical aligment
            if (!this.IsFirstBox || (this.NextAssociatedBox != null && this.NextAssociatedBox.ChildLayoutBoxes.HasChildren))
            {
                return top;
            }

            var verticalAlignment = this.AssociatedTableCell.VerticalAlignment;

            switch (verticalAlignment)
            {
                case RadVerticalAlignment.Top:
                    return top;

                case RadVerticalAlignment.Center:
                    // Free space is the box height minus the padding and the content. Center
                    // alignment adds half of it; for example, height 100, padding 10 and content
                    // 50 gives an offset of 20.
                    return top + (this.DesiredSize.Height - this.AssociatedTableCell.Padding.Vertical - this.ContentHeight) / 2;

                case RadVerticalAlignment.Bottom:
                    return top + (this.DesiredSize.Height - this.AssociatedTableCell.Padding.Vertical - this.ContentHeight);
            }

            return top;
        }

        internal override void UnlinkBoxWithoutChildren(LayoutBox newBoxToLink)
        {
            TableCellLayoutBox cloneLayoutBox = (TableCellLayoutBox)newBoxToLink;
            // The clone takes over this box's place in the chain before this box is unlinked. When
            // this was the first box, the element's first-box reference moves to the clone.
            cloneLayoutBox.LinkAfter(this);
            this.Unlink();
            this.ShouldMoveToNextPage = true;
            if (this.IsFirstBox)
            {
                cloneLayoutBox.AssociatedDocumentElement.FirstLayoutBox = cloneLayoutBox;
            }
            cloneLayoutBox.InvalidateMeasure();
        }

        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            base.ClonePropertiesTo(clone, context);

            TableCellLayoutBox tableCell = (TableCellLayoutBox)clone;
            tableCell.ContentHeight = this.ContentHeight;
            tableCell.ShouldMoveToNextPage = this.ShouldMoveToNextPage;
            // The measure context is copied so the clone keeps the floating-block state of this
            // box.
            tableCell.measureContext.CopyFrom(this.measureContext);
        }

        #region IBlockContainerLayoutBox

        IEnumerable<FloatingBlockLayoutBox> IBlockContainerLayoutBox.GetFloatingBlocks()
        {
            return this.layoutHelper.GetFloatingBlocks();
        }

        RectangleF IBlockContainerLayoutBox.GetFloatingBoxLayoutRect(FloatingBlockLayoutBox floatingBox, ParagraphLayoutBox paragraphBox)
        {
            return this.layoutHelper.GetFloatingBoxLayoutRect(floatingBox, paragraphBox);
        }

        SizeF IBlockContainerLayoutBox.CallMeasureOverrideInternal(SizeF availableSize)
        {
            return this.MeasureOverrideInternal(availableSize);
        }

        IEnumerable<FloatingBlockLayoutBox> IBlockContainerLayoutBox.GetFloatingBlocksAffectingLayout(LayoutBox containerBox)
        {
            return this.layoutHelper.GetFloatingBlocksAffectingLayout(containerBox);
        }

        bool IBlockContainerLayoutBox.IsFragmentationSuspended()
        {
            return this.measureContext.IsFragmentationSuspended;
        }

        bool? IBlockContainerLayoutBox.CanGrowVertically(float desiredHeight)
        {
            return this.CanGrowVertically(desiredHeight);
        }

        #endregion  IBlockContainerLayoutBox
    }
}
