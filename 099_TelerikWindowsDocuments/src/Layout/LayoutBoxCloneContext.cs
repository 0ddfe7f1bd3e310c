namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represent informaitons used for cloning of <see cref="LayoutBox"/>.
    /// </summary>
    internal class LayoutBoxCloneContext
    {
        /// <summary>
        /// Remembers the last source infos so consecutive boxes from the same line or segment share
        /// one cloned info.
        /// </summary>
        private ParagraphLineInfo lastSourceParagraphLineInfo;
        private ParagraphLineSegmentInfo lastSourceParagraphLineSegmentInfo;

        /// <summary>
        /// Gets or sets the last cloned paragraph line info.
        /// </summary>
        public ParagraphLineInfo ClonedParagraphLineInfo { get; set; }

        /// <summary>
        /// Gets or sets the last cloned paragraph segment.
        /// </summary>
        public ParagraphLineSegmentInfo ClonedParagraphSegmentInfo { get; set; }

        /// <summary>
        /// Gets the value indicating whether should create paragraph line info.
        /// </summary>
        /// <param name="paragraphLineInfo">The paragraph line info.</param>
        /// <returns>The value indicating whether should create paragraph line info</returns>
        internal bool ShouldCreateParagraphLineInfo(ParagraphLineInfo paragraphLineInfo)
        {
            // True only when the source differs from the previous call; the call also records it,
            // so each call changes state.
            bool result = this.lastSourceParagraphLineInfo != paragraphLineInfo;
            this.lastSourceParagraphLineInfo = paragraphLineInfo;

            return result;
        }

        /// <summary>
        /// Gets the value indicating whether should create paragraph line segment info.
        /// </summary>
        /// <param name="paragraphLineSegmentInfo">The paragraph segment line info.</param>
        /// <returns>The value indicating whether should create paragraph line info</returns>
        internal bool ShouldCreateParagraphLineSegmentInfo(ParagraphLineSegmentInfo paragraphLineSegmentInfo)
        {
            bool result = this.lastSourceParagraphLineSegmentInfo != paragraphLineSegmentInfo;
            this.lastSourceParagraphLineSegmentInfo = paragraphLineSegmentInfo;

            return result;
        }
    }
}
