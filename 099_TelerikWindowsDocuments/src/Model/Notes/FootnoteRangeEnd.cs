namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents the end of an range of a footnote.
    /// </summary>
    public class FootnoteRangeEnd : NoteRangeEndBase
    {
        /// <summary>
        /// Creates new range start.
        /// </summary>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            // Creates a footnote start so the pair stays of one kind.
            return new FootnoteRangeStart();
        }

        /// <summary>
        /// Creates a new element of this type.
        /// </summary>
        /// <returns>The new copy element.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new FootnoteRangeEnd();
        }
    }
}
