namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the end of the range where the content that is marked with the <see cref="InsertRangeStart"/> is located into.
    /// </summary>
    public class InsertRangeEnd : RevisionRangeEnd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertRangeEnd"/> class.
        /// </summary>
        public InsertRangeEnd()
        {
        }

        /// <summary>
        /// Copy content from the specified <see cref="DocumentEndPart" /> to the current <see cref="DocumentEndPart" />.
        /// </summary>
        /// <param name="fromElement">From <see cref="DocumentEndPart" />.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            //Do nothing
        }

        /// <summary>
        /// Creates the new element instance.
        /// </summary>
        /// <returns>The new element instance.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            // Each subclass creates its own type, so a clone keeps its insert or delete kind.
            return new InsertRangeEnd();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="InsertRangeStart"/> class that is paired with the current <see cref="InsertRangeEnd"/> instance.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="InsertRangeStart"/> class.
        /// </returns>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            // The start created here matches this end's insertion type.
            return new InsertRangeStart();
        }
    }
}
