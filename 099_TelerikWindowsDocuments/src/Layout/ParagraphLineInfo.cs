using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// A line of a paragraph as measured: its baseline and descent, taken from the tallest boxes
    /// on it, and its height, which the paragraph's line spacing sets from them.
    /// </summary>
    public class ParagraphLineInfo
    {
        private float descent;

        public ParagraphLineInfo(Paragraph paragraph)
        {
            this.Paragraph = paragraph;
            this.LastWordIndex = -1;
        }

        public ParagraphLineInfo(ParagraphLineInfo other)
            : this(other.Paragraph)
        {
            this.CopyPropertiesFrom(other);
        }

        public Paragraph Paragraph { get; private set; }

        /// <summary>
        /// Gets the distance from the top of the line to its baseline.
        /// </summary>
        public float BaselineOffset { get; private set; }

        /// <summary>
        /// Gets the height of the line, after the line spacing, with the room left above it for
        /// floating blocks.
        /// </summary>
        public float Height
        {
            get
            {
                return this.GetSpacedHeight(this.BaselineOffset + this.descent) + this.FloatingBoxSpacingBefore;
            }
        }

        public float Width { get; internal set; }

        public InlineLayoutBox FirstInlineBox { get; internal set; }

        public int IndexInParagraph { get; internal set; }

        public int WordCount { get; internal set; }

        public int LastWordIndex { get; internal set; }

        public bool HasOverflowCharacter { get; internal set; }

        public bool IsLineSplitByFloatingBox { get; internal set; }

        /// <summary>
        /// Gets the room left above the line so that it passes below a floating block.
        /// </summary>
        public float FloatingBoxSpacingBefore { get; internal set; }

        /// <summary>
        /// Makes the baseline at least <paramref name="baselineOffset"/> below the top of the line.
        /// </summary>
        internal void UpdateBaselineOffset(float baselineOffset, bool isText)
        {
            this.BaselineOffset = Math.Max(this.BaselineOffset, baselineOffset);
        }

        /// <summary>
        /// Makes the line reach at least <paramref name="descent"/> below the baseline.
        /// </summary>
        internal void UpdateDescent(float descent, bool isText)
        {
            this.descent = Math.Max(this.descent, descent);
        }

        /// <summary>
        /// Gets the bottom of the line in document coordinates, from its first box.
        /// </summary>
        internal double GetLineBottom()
        {
            if (this.FirstInlineBox == null)
            {
                return this.Height;
            }

            RectangleF box = this.FirstInlineBox.ControlBoundingRectangle;
            double lineTop = box.Y - (this.BaselineOffset - this.FirstInlineBox.BaselineOffset);
            return lineTop + this.Height;
        }

        internal void CopyPropertiesFrom(ParagraphLineInfo other)
        {
            this.Paragraph = other.Paragraph;
            this.BaselineOffset = other.BaselineOffset;
            this.descent = other.descent;
            this.Width = other.Width;
            this.FirstInlineBox = other.FirstInlineBox;
            this.IndexInParagraph = other.IndexInParagraph;
            this.WordCount = other.WordCount;
            this.LastWordIndex = other.LastWordIndex;
            this.HasOverflowCharacter = other.HasOverflowCharacter;
            this.IsLineSplitByFloatingBox = other.IsLineSplitByFloatingBox;
            this.FloatingBoxSpacingBefore = other.FloatingBoxSpacingBefore;
        }

        /// <summary>
        /// Applies the paragraph's line spacing: a multiple of the natural height (Auto), a
        /// minimum (AtLeast) or a fixed height (Exact), in DIPs.
        /// </summary>
        private float GetSpacedHeight(float naturalHeight)
        {
            if (this.Paragraph == null)
            {
                return naturalHeight;
            }

            float lineSpacing = (float)this.Paragraph.LineSpacing;
            switch (this.Paragraph.LineSpacingType)
            {
                case LineSpacingType.AtLeast:
                    return Math.Max(naturalHeight, lineSpacing);
                case LineSpacingType.Exact:
                    return lineSpacing;
                default:
                    return naturalHeight * lineSpacing;
            }
        }
    }
}
