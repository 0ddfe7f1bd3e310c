namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents the end of an range of an endnote.
    /// </summary>
    public class EndnoteRangeEnd : NoteRangeEndBase
    {
        /// <summary>
        /// Creates new range start.
        /// </summary>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            // Creates an endnote start so the pair stays of one kind.
            return new EndnoteRangeStart();
        }

        /// <summary>
        /// Creates a new element of this type.
        /// </summary>
        /// <returns>The new copy element.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new EndnoteRangeEnd();
        }
    }
}
