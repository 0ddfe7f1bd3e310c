using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents the layout information about a paragraph line segment. Line segments are splitted at each tab character that is
    /// layouted on the line.
    /// </summary>
    public class ParagraphLineSegmentInfo
    {
        /// <summary>
        /// The constructor's start x, kept for the whole life of the object. StartX may move later,
        /// and IsStartSegment compares the two.
        /// </summary>
        readonly float segmentRtlStartX;

        /// <summary>
        /// Gets the paragraph that owns this line.
        /// </summary>
        public Paragraph Paragraph { get; private set; } 
        
        /// <summary>
        /// Gets the start x-coordinate.
        /// </summary>
        public float StartX { get; internal set; }

        /// <summary>
        /// Gets the arrange X delta for the first text box in the paragraph segment
        /// </summary>
        public float ArrangeDelta { get; internal set; }

        /// <summary>
        /// Gets the X coordinate used for arrange.
        /// </summary>
        public float ArrangeStartX
        {
            get
            {
                // Example: StartX 50 and ArrangeDelta 4 give an arrange position of 46.
                return this.StartX - this.ArrangeDelta;
            }
        }

        /// <summary>
        /// Gets indicating whether this instance is the start segment.
        /// </summary>
        public bool IsStartSegment
        {
            get
            {
                // Exact float equality is used: the segment counts as the start segment only while
                // StartX is still exactly its constructor value.
                return this.StartX == this.segmentRtlStartX;
            }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        public float Width { get; internal set; }

        /// <summary>
        /// Gets the gap width counted by layout procedure.
        /// </summary>
        public float Gap { get; internal set; }

        /// <summary>
        /// Gets the total width, which consists of width and gap.
        /// </summary>
        public float TotalWidth
        {
            get
            {
                // Until Gap is set it holds -1, so TotalWidth is then one less than Width.
                return this.Width + this.Gap;
            }
        }

        /// <summary>
        /// Gets the word count.
        /// </summary>
        public int WordCount { get; internal set; }

        /// <summary>
        /// Gets characters count.
        /// </summary>
        public int CharactersCount { get; internal set; }

        /// <summary>
        /// Gets the last word index.
        /// </summary>
        public int LastWordIndex { get; internal set; }

        public int LastWordIndexInSegment { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphLineSegmentInfo"/> class.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="segmentStartX">The segment start x.</param>
        public ParagraphLineSegmentInfo(Paragraph paragraph, float segmentStartX)
        {
            this.Paragraph = paragraph;

            this.segmentRtlStartX = segmentStartX;

            this.StartX = segmentStartX;

            // -1 marks that no gap has been computed yet by layout.
            this.Gap = -1;
        }

        /// <summary>
        /// Gets the number of symbols on the line that do not have a width.
        /// </summary>
        public int SingleSymbolGapsCount { get; set; }

        public int AnnotationsCount { get; internal set; }

        public int AnnotationsCountNotAdded { get; internal set; }
                
        /// <summary>
        /// The chained constructor carries over the original segmentRtlStartX. CopyPropertiesFrom
        /// then overwrites the mutable fields, so the copy keeps the same IsStartSegment answer.
        /// </summary>
        internal ParagraphLineSegmentInfo(ParagraphLineSegmentInfo paragraphLineSegmentInfo)
            : this(paragraphLineSegmentInfo.Paragraph, paragraphLineSegmentInfo.segmentRtlStartX)
        {
            this.CopyPropertiesFrom(paragraphLineSegmentInfo);
        }

        /// <summary>
        /// Does not touch segmentRtlStartX, which is readonly. After a restore, IsStartSegment
        /// compares against this object's own original start x.
        /// </summary>
        internal void CopyPropertiesFrom(ParagraphLineSegmentInfo paragraphLineSegmentInfo)
        {
            this.Paragraph = paragraphLineSegmentInfo.Paragraph;
            this.StartX = paragraphLineSegmentInfo.StartX;
            this.ArrangeDelta = paragraphLineSegmentInfo.ArrangeDelta;

            this.Width = paragraphLineSegmentInfo.Width;
            this.WordCount = paragraphLineSegmentInfo.WordCount;
            this.CharactersCount = paragraphLineSegmentInfo.CharactersCount;
            this.LastWordIndex = paragraphLineSegmentInfo.LastWordIndex;
            this.LastWordIndexInSegment = paragraphLineSegmentInfo.LastWordIndexInSegment;
            this.Gap = paragraphLineSegmentInfo.Gap;
            this.SingleSymbolGapsCount = paragraphLineSegmentInfo.SingleSymbolGapsCount;
            this.AnnotationsCount = paragraphLineSegmentInfo.AnnotationsCount;
            this.AnnotationsCountNotAdded = paragraphLineSegmentInfo.AnnotationsCountNotAdded;
        }
    }
}
