namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents a container of <see cref="RevisionInfo"/> that is associated with the deletion.
    /// </summary>
    public class DeleteRangeStart : RevisionRangeStart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteRangeStart"/> class.
        /// </summary>
        public DeleteRangeStart()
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
            return new DeleteRangeStart();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DeleteRangeEnd"/> class that is paired with the current <see cref="DeleteRangeStart"/> instance.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="DeleteRangeEnd"/> class.
        /// </returns>
        public override RevisionRangeEnd CreatePairedEnd()
        {
            // Pairing happens before returning, so callers get a ready pair of start and end.
            DeleteRangeEnd rangeEnd = new DeleteRangeEnd();

            rangeEnd.PairWithStart(this);

            return rangeEnd;
        }
    }
}
