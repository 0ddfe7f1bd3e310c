namespace Telerik.Windows.Documents.Model.Notes
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Layout;

    /// <summary>
    /// Represents the beginning of a footnote range.
    /// </summary>
    public class FootnoteRangeStart : NoteRangeStartBase
    {
        /// <summary>
        /// Gets the associated footnote reference style name, used to format default foonote marks in the document, which do not have custom marks set.
        /// </summary>
        /// <value>
        /// The name of the style.
        /// </value>
        public override string NoteStyleName
        {
            get
            {
                return RadDocumentDefaultStyles.FootnoteReferenceStyleName;
            }
        }

        /// <summary>
        /// Creates a new element of this type.
        /// </summary>
        /// <returns>The new copy element.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new FootnoteRangeStart();
        }

        /// <summary>
        /// Gets the footnote settings.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="restartType">Type of the restart.</param>
        /// <param name="numberingFormat">The numbering format.</param>
        /// <param name="notesFirstNumber">The foonotes first number.</param>
        protected override void GetNoteSettings(Section section, out NumberingRestartType restartType, out Telerik.Windows.Documents.Lists.ListNumberingFormat numberingFormat, out int notesFirstNumber)
        {
            // Footnotes take their numbering settings from the footnote properties of the section.
            restartType = section.FootnotesNumberingRestartType;
            numberingFormat = section.FootnotesNumberingFormat;
            notesFirstNumber = section.FootnotesFirstNumber;
        }

        /// <summary>
        /// Gets the footnote range starts.
        /// </summary>
        protected override IEnumerable<NoteRangeStartBase> GetNotesCollection(RadDocument doc)
        {
            // Only footnote starts are numbered together, separately from endnotes.
            IEnumerable<FootnoteRangeStart> markCollection = doc.GetAnnotationMarkersOfType<FootnoteRangeStart>();
            return markCollection.CastCovariant<FootnoteRangeStart, NoteRangeStartBase>();
        }

        /// <summary>
        /// Creates the layout box for an element.
        /// </summary>
        /// <param name="documentCollection">The document structure collection.</param>
        public override LayoutBox CreateLayoutBox(Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection documentCollection)
        {
            // Footnote starts get a dedicated marker layout box.
            return new Telerik.Windows.Documents.Layout.NoteStartMarkerLayoutBox(this, documentCollection);
        }
    }
}
