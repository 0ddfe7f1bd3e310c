namespace Telerik.Windows.Documents.Model.Notes
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the beginning of an endnote range.
    /// </summary>
    public class EndnoteRangeStart : NoteRangeStartBase
    {
        /// <summary>
        /// Gets the associated endnote reference style name, used to format default endnote marks in the document, which do not have custom marks set.
        /// </summary>
        /// <value>
        /// The name of the style.
        /// </value>
        public override string NoteStyleName
        {
            get
            {
                return RadDocumentDefaultStyles.EndnoteReferenceStyleName;
            }
        }

        /// <summary>
        /// Gets the note settings.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="restartType">Type of the restart.</param>
        /// <param name="numberingFormat">The numbering format.</param>
        /// <param name="notesFirstNumber">The notes first number.</param>
        protected override void GetNoteSettings(Section section, out NumberingRestartType restartType, out Telerik.Windows.Documents.Lists.ListNumberingFormat numberingFormat, out int notesFirstNumber)
        {
            // Endnotes take their numbering settings from the endnote properties of the section.
            restartType = section.EndnotesNumberingRestartType;
            numberingFormat = section.EndnotesNumberingFormat;
            notesFirstNumber = section.EndnotesFirstNumber;
        }

        /// <summary>
        /// Creates a new element of this type.
        /// </summary>
        /// <returns>The new copy element.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new EndnoteRangeStart();
        }

        /// <summary>
        /// Gets the endnote range starts.
        /// </summary>
        protected override IEnumerable<NoteRangeStartBase> GetNotesCollection(RadDocument doc)
        {
            // Only endnote starts are numbered together, separately from footnotes.
            IEnumerable<EndnoteRangeStart> markCollection = doc.GetAnnotationMarkersOfType<EndnoteRangeStart>();
            return markCollection.CastCovariant<EndnoteRangeStart, NoteRangeStartBase>();
        }
    }
}
