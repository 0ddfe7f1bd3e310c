using Telerik.Windows.Documents.Core.TextMeasurer;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Leaf handler for a span box: the position is a character index inside the box's text, from 0 to the last
    /// character; the word handler above it steps between the boxes.
    /// </summary>
    public class SpanBoxPositionHandler : PositionHandler
    {
        private int currentPositionInSpanBox;

        public SpanBoxPositionHandler(SpanLayoutBox box)
            : base(box)
        {
        }

        public SpanBoxPositionHandler(SpanBoxPositionHandler toCopy)
            : base(toCopy.Box)
        {
            this.currentPositionInSpanBox = toCopy.currentPositionInSpanBox;
        }

        public SpanLayoutBox CurrentSpanBox
        {
            get { return (SpanLayoutBox)this.Box; }
        }

        public int CurrentPositionInSpanBox
        {
            get
            {
                return this.currentPositionInSpanBox;
            }
            set
            {
                this.currentPositionInSpanBox = value;
            }
        }

        public override bool CanMoveToNext
        {
            get
            {
                return this.currentPositionInSpanBox < this.CurrentSpanBox.PositionsCountInBox - 1;
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                return this.currentPositionInSpanBox > 0;
            }
        }

        /// <summary>
        /// The left edge of the current character: the box's left edge plus the width of the text before it.
        /// </summary>
        public override PointF Location
        {
            get
            {
                RectangleF rect = this.Box.ControlBoundingRectangle;
                return new PointF(rect.Left + this.GetTextWidth(this.currentPositionInSpanBox), rect.Top);
            }
        }

        public override PositionHandler Clone()
        {
            return new SpanBoxPositionHandler(this);
        }

        public override void MoveToNext()
        {
            this.currentPositionInSpanBox++;
        }

        public override void MoveToPrevious()
        {
            this.currentPositionInSpanBox--;
        }

        public override void MoveToFirst()
        {
            this.currentPositionInSpanBox = 0;
        }

        public override void MoveToLast()
        {
            this.currentPositionInSpanBox = System.Math.Max(0, this.CurrentSpanBox.PositionsCountInBox - 1);
        }

        /// <summary>
        /// Moves to the character boundary nearest to the point's x inside the box; true when the index changed.
        /// </summary>
        public bool MoveToLocation(PointF point)
        {
            int oldPosition = this.currentPositionInSpanBox;
            float availableWidth = point.X - this.Box.ControlBoundingRectangle.Left;
            int index = availableWidth <= 0 || this.CurrentSpanBox.Text.Length == 0 ? 0 : SpanLayoutBox.BinarySearchSplitIndex(this.CurrentSpanBox, availableWidth);
            this.currentPositionInSpanBox = System.Math.Max(0, System.Math.Min(index, this.CurrentSpanBox.PositionsCountInBox - 1));

            return oldPosition != this.currentPositionInSpanBox;
        }

        public override PositionHandler GetParentHandler()
        {
            return new WordPositionHandler(this.Box);
        }

        public override string ToString()
        {
            return this.CurrentSpanBox.Text + " [" + this.currentPositionInSpanBox + "]";
        }

        private float GetTextWidth(int length)
        {
            if (length <= 0)
            {
                return 0;
            }

            FormattingSymbolLayoutBox formattingSymbol = this.CurrentSpanBox as FormattingSymbolLayoutBox;
            if (formattingSymbol != null)
            {
                return this.Box.ControlBoundingRectangle.Width;
            }

            // Measured on a detached box, as the split search does, so the real box is left unchanged.
            SpanLayoutBox measurementBox = new SpanLayoutBox((Span)this.CurrentSpanBox.AssociatedDocumentElement, (DocumentStructureCollection)null);
            measurementBox.Text = this.CurrentSpanBox.Text.Substring(0, System.Math.Min(length, this.CurrentSpanBox.Text.Length));
            measurementBox.MeasureText(SubStringPosition.FirstCharacter);
            return measurementBox.DesiredTextSize.Width + (length * this.CurrentSpanBox.CharacterSpacing);
        }
    }
}
