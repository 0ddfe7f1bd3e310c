using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// A leaf box of a paragraph: a piece of a span's text, a formatting symbol, an image or an
    /// annotation marker. The paragraph's measure places it on a line and a line segment.
    /// </summary>
    public abstract class InlineLayoutBox : LayoutBox
    {
        protected InlineLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : base(associatedDocumentElement, collection)
        {
        }

        protected InlineLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment)
            : base(associatedDocumentElement, collection, isFragment)
        {
        }

        /// <summary>
        /// Gets the inline the box shows.
        /// </summary>
        public Inline AssociatedInline
        {
            get
            {
                return this.AssociatedDocumentElement as Inline;
            }
        }

        /// <summary>
        /// Gets or sets the line of the paragraph the box was placed on.
        /// </summary>
        public ParagraphLineInfo LineInfo { get; set; }

        /// <summary>
        /// Gets or sets the segment of the line (the part between floating blocks) the box was placed in.
        /// </summary>
        public ParagraphLineSegmentInfo LineSegmentInfo { get; set; }

        /// <summary>
        /// Gets whether the box's text runs right to left: the span's direction for text, the
        /// paragraph's otherwise.
        /// </summary>
        public bool IsRtl
        {
            get
            {
                Span span = this.AssociatedDocumentElement as Span;
                if (span != null)
                {
                    return span.FlowDirection == FlowDirection.RightToLeft;
                }

                Paragraph paragraph = this.LineSegmentInfo != null ? this.LineSegmentInfo.Paragraph : null;
                return paragraph != null && paragraph.FlowDirection == FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// Gets or sets whether the box starts a line segment; the paragraph's measure sets it.
        /// </summary>
        public bool IsStartOfLineSegment { get; set; }

        public override bool IsContainerBox
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the caret positions in the box: one, before it.
        /// </summary>
        public override int PositionsCountInBox
        {
            get
            {
                return 1;
            }
        }

        public override bool IsValidPosition
        {
            get
            {
                return base.IsValidPosition && this.PositionsCountInBox > 0;
            }
        }

        public override PositionHandler GetPositionHandler()
        {
            return new InlineBoxPositionHandler(this);
        }

        /// <summary>
        /// Takes the box out of its paragraph, which then needs a new measure.
        /// </summary>
        public void Remove()
        {
            LayoutBox parent = this.ValidParent;
            this.DocumentCollection.RemoveChild(this);
            if (parent != null)
            {
                parent.InvalidateMeasure(true);
            }
        }

        /// <summary>
        /// Gets the text of an inline box: a span's or formatting symbol's characters; with
        /// <paramref name="countPositions"/> a box without text (an image, a marker) gives a space for each position it
        /// takes, so that offsets into the text match the positions of the boxes.
        /// </summary>
        public static string GetInlineBoxText(InlineLayoutBox box, bool countPositions)
        {
            string text = box.Text ?? string.Empty;
            if (countPositions && !(box is SpanLayoutBox) && text.Length < box.PositionsCountInBox)
            {
                return text.PadRight(box.PositionsCountInBox);
            }

            return text;
        }

        /// <summary>
        /// An inline box takes no room unless a kind of box says so.
        /// </summary>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return SizeF.Empty;
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            return finalSize;
        }
    }
}
