/*
 * Lays out a floating block and works out where it sits on the page or in the flow.
 * FloatingBlockLayoutBox wraps the first layout box of the block's content: measuring and
 * arranging pass straight to that content box, and the content's height becomes the baseline.
 * FloatingBlockPositionCalculator picks a placement by layout mode. It builds an anchor rectangle
 * from the page, margins or paragraph, and places the box inside it by offset or alignment. It
 * then clamps the result into the available area and shifts it away from the other floating boxes
 * already recorded in the measure context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using FloatingBlocks = Telerik.Windows.Documents.Model.FloatingBlocks;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// This it the layout box hat represents the <see cref="FloatingBlock"/>.
    /// </summary>
    public class FloatingBlockLayoutBox : AnnotationMarkerLayoutBox
    {
        /// <summary>
        /// Set by MeasureOverride to the measured content height, so the baseline falls at the
        /// bottom of the content; ClonePropertiesTo copies it into clones.
        /// </summary>
        private float baselineOffset;

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        public override bool IsReadonly
        {
            get
            {
                // A floating block is always reported as read only, whatever its content.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FloatingBlockLayoutBox"/> has width at the end of a line.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this <see cref="FloatingBlockLayoutBox"/> has width at the end of a line; otherwise, <c>false</c>.
        /// </value>
        public override bool HasWidthAtTheEndOfLine
        {
            get
            {
                // Always false, so line layout never counts trailing width for this box.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is splittable.
        /// </summary>
        /// <value><c>true</c> if this instance is splittable; otherwise, <c>false</c>.</value>
        public override bool IsSplittable
        {
            get
            {
                // Always false; CreateNewFragment throws to match, so the box must fit whole on
                // one line.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the layout can create layout boxes from the element's content.
        /// </summary>
        /// <value><c>false</c>;.</value>
        protected override bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                // The content is not broken into child boxes here; it is laid out through
                // ContentBox instead.
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the associated floating block.
        /// </summary>
        public FloatingBlock AssociatedFloatingBlock
        {
            get
            {
                // An explicit cast, so reading this throws InvalidCastException when the
                // associated element is set to a non-null element that is not a FloatingBlock.
                return (FloatingBlock)this.AssociatedDocumentElement;
            }

            set
            {
                this.AssociatedDocumentElement = value;
            }
        }

        /// <summary>
        /// Gets the baseline offset.
        /// </summary>
        public override float BaselineOffset
        {
            get
            {
                return this.baselineOffset;
            }
        }

        /// <summary>
        /// Gets the positions count in the box
        /// </summary>
        public override int PositionsCountInBox
        {
            get
            {
                // The whole block takes exactly one document position, like a single character.
                return 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has visual representation.
        /// </summary>
        /// <value><c>true</c> if this instance has visual representation; otherwise, <c>false</c>.</value>
        public override bool HasVisualRepresentation
        {
            get
            {
                return true;
            }
        }

        internal PointF InlinePoistion { get; set; }

        /// <summary>
        /// Read again on every access rather than cached, so it follows any change to the block's
        /// Content.
        /// </summary>
        internal LayoutBox ContentBox
        {
            get
            {
                // A block with no content has no content box, and callers below treat that as an
                // empty block.
                if (this.AssociatedFloatingBlock.Content != null)
                {
                    return this.AssociatedFloatingBlock.Content.FirstLayoutBox;
                }

                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingBlockLayoutBox" /> class.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="collection">The collection.</param>
        public FloatingBlockLayoutBox(DocumentElement parentElement, Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection collection)
            : base(parentElement, collection)
        {
        }

        /// <summary>
        /// Creates a new layout element which will layout this layout box.
        /// </summary>
        /// <returns>
        /// Thew newly created layout element.
        /// </returns>
        public override LayoutElement CreateLayoutElement()
        {
            // This box is never laid out by a layout element of its own; any call fails with
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// String representation of the object
        /// </summary>
        /// <returns>string representation</returns>
        public override string ToString()
        {
            // Wraps the block's own text form in double quotes, for example "Image" becomes
            // "\"Image\"".
            return "\"" + this.AssociatedFloatingBlock.ToString() + "\"";
        }

        /// <summary>
        /// Creates the new fragment.
        /// </summary>
        /// <param name="availableWidth">The available width.</param>
        /// <param name="isFirstBoxInLine">if set to <c>true</c> the new fragment will be first layout box in line.</param>
        /// <returns>the new fragment.</returns>
        public override LayoutBox CreateNewFragment(float availableWidth, bool isFirstBoxInLine)
        {
            // Matches IsSplittable returning false; any request for a fragment is an error.
            throw new InvalidOperationException("FloatingBlock cannot be split!");
        }

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements
        ///             and determines a size for this instance.
        /// </summary>
        /// <param name="availableSize">The available size of the parent instance
        ///             can give to the child instances.</param>
        /// <returns>
        /// The size this instance determined it needs in layout, given the constraint.
        ///             </returns>
        protected override Telerik.Windows.Documents.Model.SizeF MeasureOverride(Telerik.Windows.Documents.Model.SizeF availableSize)
        {
            // With no content the box measures as empty, and baselineOffset keeps whatever value
            // it had before.
            if (this.ContentBox == null)
            {
                return Telerik.Windows.Documents.Model.SizeF.Empty;
            }

            // The content box is attached to this box before measuring, so its layout parent is
            // the floating box and not the document element that owns the content.
            this.ContentBox.SetParent(this);

            // The content gets the full available size, and its desired size becomes this box's
            // size unchanged.
            this.ContentBox.Measure(availableSize);
            // For example, content that measures 40 high gives a baseline offset of 40, which puts
            // the block's bottom on the text baseline.
            this.baselineOffset = this.ContentBox.DesiredSize.Height;

            // Returning the content's size, for example 120 by 40, makes the floating box exactly
            // as large as its content.
            return this.ContentBox.DesiredSize;
        }

        /// <summary>
        ///             When overridden in a derived class, positions child elements and determines
        ///             a size for this instance.
        /// </summary>
        /// <param name="finalSize">The size this instance should use to arrange its child
        ///             elements.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        ///             </returns>
        protected override Telerik.Windows.Documents.Model.SizeF ArrangeOverride(Telerik.Windows.Documents.Model.SizeF finalSize)
        {
            // The base arrange runs first, and its size is what gets returned; the content box is
            // then given the whole final size from the box's own origin.
            Telerik.Windows.Documents.Model.SizeF size = base.ArrangeOverride(finalSize);
            if (this.ContentBox != null)
            {
                // The content box is placed at the empty point, which is the floating box's own
                // top left corner, so the two boxes share a position.
                this.ContentBox.Arrange(new Telerik.Windows.Documents.Model.RectangleF(Telerik.Windows.Documents.Model.PointF.Empty, finalSize));
            }

            // The returned size comes from the base arrange and not from the content box.
            return size;
        }

        /// <summary>
        /// Called when parent changes.
        /// </summary>
        protected override void OnParentChanged()
        {
            // Clones skip the reparenting, so the shared content box stays attached to the
            // original floating box and is not taken over by a copy.
            if (this.ContentBox != null && !this.IsClone)
            {
                this.ContentBox.SetParent(this);
            }

            // The content is reattached before the base handler runs, so base handling already
            // sees the content box under this box.
            base.OnParentChanged();
        }

        /// <summary>
        /// Called when IDocumentElement.ElementStructureChanged is about to be raised
        /// </summary>
        protected override void OnElementStructureChanging()
        {
            // The base handler runs first; after it, the grandparent's measure is invalidated.
            base.OnElementStructureChanging();
            if (this.Parent != null && this.Parent.Parent != null)
            {
                // The box that contains this box's parent is invalidated, so a structure change in
                // the block is measured again at that higher level and not only on its own line.
                this.Parent.Parent.InvalidateMeasure(true);
            }
        }

        internal override LayoutBox Clone(LayoutBoxCloneContext context)
        {
            // The clone points to the same associated floating block and collection, so both boxes
            // read the same ContentBox.
            FloatingBlockLayoutBox clone = new FloatingBlockLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection);
            this.ClonePropertiesTo(clone, context);
            return clone;
        }

        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            base.ClonePropertiesTo(clone, context);
            FloatingBlockLayoutBox cloneFloatingBlockLayoutBox = (FloatingBlockLayoutBox)clone;
            // Copying the offset lets the clone report the same BaselineOffset without being
            // measured again.
            cloneFloatingBlockLayoutBox.baselineOffset = this.baselineOffset;
        }
    }

    /// <summary>
    /// Static helpers that turn a floating block's position settings into a top left point inside
    /// the area described by the measure context.
    /// </summary>
    internal static class FloatingBlockPositionCalculator
    {
        /// <summary>
        /// The root document's layout mode chooses the path: paged mode anchors to section page
        /// size and margins, and every other mode takes the flow path.
        /// </summary>
        public static PointF CalculateFloatingBlockPosition(FloatingBlockLayoutBox floatingBox, PointF containingParagprahPosition, LayoutBox parentBox, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            RadDocument document = parentBox.GetRootDocument();

            if (document.LayoutMode == DocumentLayoutMode.Paged)
            {
                return CalculateFloatingBlockPositionInPagedMode(floatingBox, containingParagprahPosition, parentBox, measureContext);
            }
            else
            {
                return CalculateFloatingBlockPositionInFlowMode(floatingBox, containingParagprahPosition, parentBox, measureContext);
            }
        }

        /// <summary>
        /// In paged mode the page bounds come from the context's ContainerSize, and the anchor uses
        /// the section's page size and margins.
        /// </summary>
        private static PointF CalculateFloatingBlockPositionInPagedMode(FloatingBlockLayoutBox floatingBox, PointF containingParagprahPosition, LayoutBox parentBox, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            var anchorRect = GetRelativeFromRect(floatingBox, containingParagprahPosition, parentBox, measureContext);
            var pageSize = measureContext.ContainerSize;
            RectangleF desiredRect = GetDesiredReactangle(floatingBox, anchorRect);

            // The rectangle is clamped first and then moved clear of other floating boxes; that
            // move can clamp it again.
            desiredRect = FitInPageRectangle(desiredRect, pageSize);
            desiredRect = AdjustPosition(floatingBox, desiredRect, pageSize, measureContext);

            return desiredRect.Location;
        }

        /// <summary>
        /// In flow mode the context's AvailableSize serves as the page for both clamping and
        /// overlap search.
        /// </summary>
        private static PointF CalculateFloatingBlockPositionInFlowMode(FloatingBlockLayoutBox floatingBox, PointF containingParagprahPosition, LayoutBox parentBox, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            var anchorRect = GetRelativeFromRectInFlowMode(floatingBox, containingParagprahPosition, parentBox, measureContext);
            RectangleF desiredRect = GetDesiredReactangleInFlowMode(floatingBox, anchorRect);

            // Flow mode uses AvailableSize here, while paged mode uses ContainerSize.
            desiredRect = FitInPageRectangle(desiredRect, measureContext.AvailableSize);
            desiredRect = AdjustPosition(floatingBox, desiredRect, measureContext.AvailableSize, measureContext);

            return desiredRect.Location;
        }

        /// <summary>
        /// Clamps with Min then Max, so the left or top edge wins when the rectangle is larger than
        /// the page. With page width 600 and box width 200, X 500 becomes 400. With box width 700,
        /// X becomes 0.
        /// </summary>
        private static RectangleF FitInPageRectangle(RectangleF desiredRect, SizeF pageSize)
        {
            desiredRect.X = Math.Min(desiredRect.X, pageSize.Width - desiredRect.Width);
            desiredRect.X = Math.Max(desiredRect.X, 0);

            // The same clamp on the vertical axis; a rectangle taller than the page ends with Y 0.
            desiredRect.Y = Math.Min(desiredRect.Y, pageSize.Height - desiredRect.Height);
            desiredRect.Y = Math.Max(desiredRect.Y, 0);
            return desiredRect;
        }

        /// <summary>
        /// Collects the rectangles this box must keep clear of, using the saved positions and
        /// measured sizes of the boxes recorded in the measure context.
        /// </summary>
        private static RectangleF AdjustPosition(FloatingBlockLayoutBox floatingBox, RectangleF desiredRect, SizeF pageSize, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            List<RectangleF> floatingRectangles;
            // A box that allows overlap only avoids the recorded boxes that do not allow overlap.
            // A box that does not allow overlap avoids every recorded box.
            if (floatingBox.AssociatedFloatingBlock.AllowOverlap)
            {
                floatingRectangles = measureContext.FloatingBoxesPositions
                    .Keys
                    .Where(box => !box.AssociatedFloatingBlock.AllowOverlap)
                    .Select(box => new RectangleF(measureContext.FloatingBoxesPositions[box], box.DesiredSize))
                    .ToList();
            }
            else
            {
                // Each saved position is paired with that box's DesiredSize to rebuild the box's
                // rectangle.
                floatingRectangles = measureContext.FloatingBoxesPositions
                                    .Select(pair => new RectangleF(pair.Value, pair.Key.DesiredSize))
                                    .ToList();
            }

            return AdjustPositionToOtherBoxes(desiredRect, pageSize, floatingRectangles);
        }
        /// <summary>
        /// Moves the rectangle only when it hits another floating rectangle; otherwise it is
        /// returned unchanged.
        /// </summary>
        private static RectangleF AdjustPositionToOtherBoxes(RectangleF desiredRect, SizeF pageSize, List<RectangleF> floatingRectangles)
        {
            bool preferspositionBelow = floatingRectangles.Any(rect => rect.IntersectsWith(desiredRect));

            if (preferspositionBelow)
            {
                // The original X is kept for the fallback when no free spot is found.
                float widthPosition = desiredRect.X;

                // The candidate X values are the right edges at or beyond the desired X, plus the
                // desired X itself, in ascending order.
                List<float> widthPositions = floatingRectangles.Select(r => r.Right).Where(r => r >= desiredRect.X).ToList();
                widthPositions.Add(desiredRect.X);
                widthPositions.Sort();

                // The candidate Y values are the bottom edges at or below the desired Y, plus the
                // desired Y itself, in ascending order.
                List<float> heightPositions = floatingRectangles.Select(r => r.Bottom).Where(b => b >= desiredRect.Y).ToList();
                heightPositions.Add(desiredRect.Y);
                heightPositions.Sort();

                // The bounds start at the origin and grow by two gaps in width and height, so a
                // candidate that starts a gap past a box's edge can still fit against the right or
                // bottom edge.
                RectangleF pageBoxRectangle = new RectangleF(PointF.Empty, pageSize);
                pageBoxRectangle.Width += 2 * DocumentDefaultSettings.MIN_RECTANGLE_GAP;
                pageBoxRectangle.Height += 2 * DocumentDefaultSettings.MIN_RECTANGLE_GAP;

                bool success = false;
                // Rows are tried from top to bottom and, within each row, positions from left to
                // right, so the first free spot nearest the top wins.
                foreach (float height in heightPositions)
                {
                    float h = (float)height;
                    foreach (float width in widthPositions)
                    {
                        float w = (float)width;

                        // The gap is added to every candidate, including the original position.
                        // For example, with desired (100, 50) and one box at (80, 40) sized 60 by
                        // 30, the candidates are X 100 and 140 and Y 50 and 70. The spot (140+gap,
                        // 50+gap) clears the box and is chosen if it fits.
                        desiredRect.X = w + DocumentDefaultSettings.MIN_RECTANGLE_GAP;
                        desiredRect.Y = h + DocumentDefaultSettings.MIN_RECTANGLE_GAP;

                        if (pageBoxRectangle.Contains(desiredRect))
                        {
                            // A spot is accepted only if it lies inside the enlarged page and
                            // meets none of the rectangles.
                            if (!floatingRectangles.Any(rect => rect.IntersectsWith(desiredRect)))
                            {
                                success = true;
                                break;
                            }
                        }
                    }

                    if (success)
                    {
                        break;
                    }
                }

                // On failure Y keeps the last candidate tried, which is the lowest bottom edge
                // plus the gap. X goes back to the original, and the clamp then pulls the
                // rectangle inside the page.
                if (!success)
                {
                    desiredRect.X = widthPosition;
                    desiredRect = FitInPageRectangle(desiredRect, pageSize);
                }
            }
            return desiredRect;
        }

        /// <summary>
        /// The paged rectangle takes the box's measured size, with X and Y worked out inside the
        /// anchor rectangle.
        /// </summary>
        private static RectangleF GetDesiredReactangle(FloatingBlockLayoutBox floatingBox, RectangleF relativeFromRect)
        {
            return new RectangleF(
                GetDesiredX(floatingBox, relativeFromRect),
                GetDesiredY(floatingBox, relativeFromRect),
                floatingBox.DesiredSize.Width,
                floatingBox.DesiredSize.Height);
        }

        /// <summary>
        /// The same as the paged form, except that Y follows the flow mode rule.
        /// </summary>
        private static RectangleF GetDesiredReactangleInFlowMode(FloatingBlockLayoutBox floatingBox, RectangleF relativeFromRect)
        {
            return new RectangleF(
                GetDesiredX(floatingBox, relativeFromRect),
                GetDesiredYInFlowMode(floatingBox, relativeFromRect),
                floatingBox.DesiredSize.Width,
                floatingBox.DesiredSize.Height);
        }
        /// <summary>
        /// Builds the area a paged block is placed in, from the section's page size and margins, or
        /// from the container with zero margins when the parent is not a section.
        /// </summary>
        private static RectangleF GetRelativeFromRect(FloatingBlockLayoutBox floatingBox, PointF containingParagprahPosition, LayoutBox parentBox, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            RectangleF result = new RectangleF();
            SizeF defaultPageSize;
            Padding defaultPageMargin;

            var section = parentBox as SectionLayoutBox;
            if (section != null)
            {
                defaultPageSize = section.AssociatedSection.ActualPageSize;
                defaultPageMargin = section.AssociatedSection.ActualPageMargin;
            }
            else
            {
                // this is the case for the WaterMark
                defaultPageSize = measureContext.ContainerSize;
                defaultPageMargin = default(Padding);
            }

            // In paged mode, Paragraph is treated the same as Margin horizontally, so the anchor
            // is the text column between the margins.
            switch (floatingBox.AssociatedFloatingBlock.HorizontalPosition.RelativeFrom)
            {
                case FloatingBlocks.HorizontalRelativeFrom.Page:
                    result.X = 0;
                    result.Width = defaultPageSize.Width;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.Paragraph:
                case FloatingBlocks.HorizontalRelativeFrom.Margin:
                    result.X = defaultPageMargin.Left;
                    result.Width = defaultPageSize.Width - defaultPageMargin.Horizontal;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.LeftMargin:
                    result.X = 0;
                    result.Width = defaultPageMargin.Left;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.RightMargin:
                    // For example, a page width of 816 and a right margin of 96 give an anchor at
                    // X 720, 96 wide.
                    result.X = defaultPageSize.Width - defaultPageMargin.Right;
                    result.Width = defaultPageMargin.Right;
                    break;
                default:
                    // Any other horizontal anchor kind throws and stops the layout.
                    throw new NotImplementedException("Unimplemented HorizontalRelativeFrom position");
            }

            switch (floatingBox.AssociatedFloatingBlock.VerticalPosition.RelativeFrom)
            {
                case FloatingBlocks.VerticalRelativeFrom.Paragraph:
                    // A paragraph anchor is a zero height line at the paragraph's top. Top
                    // alignment lands on that line, Center moves up by half the box height, and
                    // Bottom moves up by the full height.
                    result.Y = containingParagprahPosition.Y;
                    result.Height = 0;
                    break;
                case FloatingBlocks.VerticalRelativeFrom.Page:
                    result.Y = 0;
                    result.Height = defaultPageSize.Height;
                    break;
                case FloatingBlocks.VerticalRelativeFrom.Margin:
                    result.Y = defaultPageMargin.Top;
                    result.Height = defaultPageSize.Height - defaultPageMargin.Vertical;
                    break;
                case FloatingBlocks.VerticalRelativeFrom.TopMargin:
                    result.Y = 0;
                    result.Height = defaultPageMargin.Top;
                    break;
                case FloatingBlocks.VerticalRelativeFrom.BottomMargin:
                    // For example, a page height of 1056 and a bottom margin of 96 give an anchor
                    // from Y 960, 96 high.
                    result.Y = defaultPageSize.Height - defaultPageMargin.Bottom;
                    result.Height = defaultPageMargin.Bottom;
                    break;
                default:
                    throw new NotImplementedException("Unimplemented VerticalRelativeFrom position");
            }

            return result;
        }

        // In FlowMode Vectical relative from can be Only Paragraph or Page  (-PageEdge Paragraph only in word)
        private static RectangleF GetRelativeFromRectInFlowMode(FloatingBlockLayoutBox floatingBox, PointF containingParagprahPosition, LayoutBox parentBox, BlockContainerLayoutBoxMeasureContext measureContext)
        {
            RectangleF result = new RectangleF();
            SizeF pageSize;
            Padding flowModePadding;

            var section = parentBox as SectionLayoutBox;
            if (section != null)
            {
                // For a section, the width comes from the available size and the margins from the
                // document's FlowModePadding, or zero padding if there is no root document.
                pageSize = measureContext.AvailableSize;
                RadDocument document = section.GetRootDocument();
                flowModePadding = document != null ? document.FlowModePadding : default(Padding);
            }
            else
            {
                // this is the case for the WaterMark
                pageSize = measureContext.ContainerSize;
                flowModePadding = default(Padding);
            }

            switch (floatingBox.AssociatedFloatingBlock.HorizontalPosition.RelativeFrom)
            {
                case FloatingBlocks.HorizontalRelativeFrom.Paragraph:
                    // With zero width, Left and Right alignment both land on the paragraph's X,
                    // and Center lands half the box width to its left.
                    result.X = containingParagprahPosition.X;
                    result.Width = 0;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.Page:
                    result.X = 0;
                    result.Width = pageSize.Width;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.Margin:
                    result.X = flowModePadding.Left;
                    result.Width = pageSize.Width - flowModePadding.Horizontal;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.LeftMargin:
                    result.X = 0;
                    result.Width = flowModePadding.Left;
                    break;
                case FloatingBlocks.HorizontalRelativeFrom.RightMargin:
                    result.X = pageSize.Width - flowModePadding.Right;
                    result.Width = flowModePadding.Right;
                    break;
                default:
                    throw new NotImplementedException("Unimplemented HorizontalRelativeFrom position");
            }

            // Any VerticalRelativeFrom value is accepted here; the vertical anchor is still the
            // paragraph's top.
            result.Y = containingParagprahPosition.Y;
            result.Height = 0;

            return result;
        }

        /// <summary>
        /// An offset is added to the anchor's left edge, and an alignment positions the box within
        /// the anchor's width.
        /// </summary>
        private static float GetDesiredX(FloatingBlockLayoutBox floatingBox, RectangleF relativeFromRect)
        {
            FloatingBlockHorizontalPosition hPosition = floatingBox.AssociatedFloatingBlock.HorizontalPosition;
            float desiredX;

            switch (hPosition.ValueType)
            {
                case FloatingBlocks.PositionValueType.Offset:
                    desiredX = relativeFromRect.X + (float)floatingBox.AssociatedFloatingBlock.HorizontalPosition.Offset;
                    break;

                case FloatingBlocks.PositionValueType.Alignment:
                    switch (hPosition.Alignment)
                    {
                        case RadHorizontalAlignment.Center:
                            // For example, an anchor at X 96 that is 624 wide, holding a box 200
                            // wide, gives 96 + (624 - 200) / 2 = 308. A box wider than the anchor
                            // gets a negative share.
                            desiredX = relativeFromRect.X + ((relativeFromRect.Width - floatingBox.DesiredSize.Width) / 2);
                            break;
                        case RadHorizontalAlignment.Left:
                            desiredX = relativeFromRect.X;
                            break;
                        case RadHorizontalAlignment.Right:
                            // Right alignment puts the box's right edge on the anchor's right
                            // edge, which can fall left of the anchor for a wide box.
                            desiredX = relativeFromRect.Right - floatingBox.DesiredSize.Width;
                            break;
                        default:
                            throw new NotImplementedException("Unimplemented HorizontalRelativeFrom position");
                    }
                    break;

                default:
                    throw new NotImplementedException("Unimplemented HorizontalRelativeFrom position");
            }

            return desiredX;
        }

        /// <summary>
        /// The vertical counterpart of GetDesiredX: an offset is added to the anchor's top, and an
        /// alignment places the box within the anchor's height.
        /// </summary>
        private static float GetDesiredY(FloatingBlockLayoutBox floatingBox, RectangleF relativeFromRect)
        {
            FloatingBlockVerticalPosition vPosition = floatingBox.AssociatedFloatingBlock.VerticalPosition;
            float desiredY;

            switch (vPosition.ValueType)
            {
                case FloatingBlocks.PositionValueType.Offset:
                    desiredY = relativeFromRect.Y + (float)floatingBox.AssociatedFloatingBlock.VerticalPosition.Offset;
                    break;

                case FloatingBlocks.PositionValueType.Alignment:
                    switch (vPosition.Alignment)
                    {
                        case RadVerticalAlignment.Center:
                            desiredY = relativeFromRect.Y + ((relativeFromRect.Height - floatingBox.DesiredSize.Height) / 2);
                            break;
                        case RadVerticalAlignment.Top:
                            desiredY = relativeFromRect.Y;
                            break;
                        case RadVerticalAlignment.Bottom:
                            // With a paragraph anchor of zero height, Bottom places the box wholly
                            // above the paragraph's top.
                            desiredY = relativeFromRect.Bottom - floatingBox.DesiredSize.Height;
                            break;
                        default:
                            throw new NotImplementedException("Unimplemented VerticalRelativeFrom position");
                    }
                    break;

                default:
                    throw new NotImplementedException("Unimplemented VerticalRelativeFrom position");
            }
            return desiredY;
        }

        /// <summary>
        /// Flow mode ignores alignment and starts from the paragraph's top plus the block's
        /// effective top margin.
        /// </summary>
        private static float GetDesiredYInFlowMode(FloatingBlockLayoutBox floatingBox, RectangleF relativeFromRect)
        {
            FloatingBlockVerticalPosition verticalPosition = floatingBox.AssociatedFloatingBlock.VerticalPosition;
            float alignedToParagraph = (float)(relativeFromRect.Y + floatingBox.AssociatedFloatingBlock.EffectiveMargin.Top);

            float finalY = alignedToParagraph;
            // Only a page-relative offset overrides the paragraph position; the offset is applied
            // from the document top, not from the paragraph.
            if (verticalPosition.ValueType == FloatingBlocks.PositionValueType.Offset && verticalPosition.RelativeFrom == FloatingBlocks.VerticalRelativeFrom.Page)
            {
                finalY = (float)floatingBox.AssociatedFloatingBlock.VerticalPosition.Offset;
            }

            // A block that affects layout is never placed above its paragraph's aligned position.
            // For example, paragraph Y 300 with top margin 10 gives 310, and a page offset of 100
            // still yields max(310, 100) = 310.
            if (floatingBox.AssociatedFloatingBlock.AffectsLayout)
            {
                finalY = Math.Max(alignedToParagraph, finalY);
            }

            return finalY;
        }

        /// <summary>
        /// Both the inline and its parent need a first layout box; the block's current horizontal
        /// and vertical positions are replaced.
        /// </summary>
        internal static void ClaculatePositionFromInline(Inline selectedInline, FloatingBlock newImageBlock)
        {
            RectangleF inlineRect = selectedInline.FirstLayoutBox.ControlBoundingRectangle;
            RectangleF paragraphRect = selectedInline.Parent.FirstLayoutBox.ControlBoundingRectangle;

            // Both axes become Paragraph relative, using the inline's distance from the
            // paragraph's box. For example, an inline at (150, 420) in a paragraph at (96, 400)
            // gives 54 across and 20 down.
            newImageBlock.HorizontalPosition = new FloatingBlockHorizontalPosition(FloatingBlocks.HorizontalRelativeFrom.Paragraph, inlineRect.Left - paragraphRect.Left);
            newImageBlock.VerticalPosition = new FloatingBlockVerticalPosition(FloatingBlocks.VerticalRelativeFrom.Paragraph, inlineRect.Top - paragraphRect.Top);
        }
    }
}
