namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents the end of a footnote or an endnote reference mark.
    /// </summary>
    public class NoteReferenceMarkEnd : MarkRangeEndBase
    {
        /// <summary>
        /// When overridden in a derived class, this method should create an instance of the other constructor type.
        /// </summary>
        /// <remarks>
        /// The implementation of this method is recommended to return an empty document model instance.
        /// </remarks>
        /// <returns>Created instance.</returns>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            // Ends pair only with NoteReferenceMarkStart, so the two mark types always match.
            return new NoteReferenceMarkStart();
        }

        /// <summary>
        /// When overridden in a derived class, this method creates a new instance of the same type as the current one.
        /// </summary>
        /// <returns>The created instance.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new NoteReferenceMarkEnd();
        }

        /// <summary>
        /// When overridden in a derived class, copies the content from the passed element to the current one.
        /// </summary>
        /// <param name="fromElement">The element from which to copy.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
