namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents a container of <see cref="RevisionInfo"/> that is associated with the insertion.
    /// </summary>
    public class InsertRangeStart : RevisionRangeStart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertRangeStart"/> class.
        /// </summary>
        public InsertRangeStart()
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
            return new InsertRangeStart();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="InsertRangeEnd"/> class that is paired with the current <see cref="InsertRangeStart"/> instance.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="InsertRangeEnd"/> class.
        /// </returns>
        public override RevisionRangeEnd CreatePairedEnd()
        {
            // Pairing happens before returning, so callers get a ready pair of start and end.
            InsertRangeEnd rangeEnd = new InsertRangeEnd();

            rangeEnd.PairWithStart(this);

            return rangeEnd;
        }
    }
}
