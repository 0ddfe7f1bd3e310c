namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the end of the range of <see cref="RevisionRangeStart" />. 
    /// </summary>
    public abstract class RevisionRangeEnd : AnnotationRangeEnd
    {
        /// <summary>
        /// Gets a value indicating whether position would skip this element when a caret position is advancing.
        /// </summary>
        /// <value>
        /// <c>True</c> if position would skip this element when a caret position is advancing; otherwise, <c>false</c>.
        /// </value>
        public override bool SkipPositionBefore
        {
            get
            {
                // The caret skips the position just before an end marker, while start markers keep
                // theirs.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the revision markers can be copied, i.e. included into a <see cref="DocumentFragment"/>.
        /// </summary>
        /// <value>
        /// <c>True</c> if the marker supports copying; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCopyable
        {
            get
            {
                // Revision markers are copyable, so they go into fragments, unlike read-only
                // markers.
                return true;
            }
        }

        /// <summary>
        /// Gets the revision info.
        /// </summary>
        /// <value>
        /// The revision info.
        /// </value>
        public RevisionInfo RevisionInfo
        {
            get
            {
                // The end holds no info of its own and reads it from its paired start.
                RevisionRangeStart rangeBase = this.Start as RevisionRangeStart;

                if (rangeBase != null)
                {
                    return rangeBase.RevisionInfo;
                }

                // Null when the end is unpaired or its start is not a revision start.
                return null;
            }
        }
    }
}
