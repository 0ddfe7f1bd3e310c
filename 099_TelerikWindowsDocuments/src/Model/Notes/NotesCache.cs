/*
 * Renumbers the reference text of every footnote and endnote start marker in a document. Update
 * gathers each kind into its own list, so footnotes and endnotes are counted apart, and asks each
 * marker for its text within that list. Only where the span's current text differs does it write
 * the new text to the span and pass it to the note body's marks. It returns whether any note was
 * rewritten.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Responsible for managing the content of the collections of notes. It ensures that the range start marks are matched correctly to the notes storage.
    /// </summary>
    internal class NotesCache
    {
        private readonly RadDocument document;
        private List<FootnoteRangeStart> footnotes;
        private List<EndnoteRangeStart> endnotes;

        public NotesCache(RadDocument doc)
        {
            this.document = doc;
        }

        internal bool Update()
        {
            // The list is rebuilt on every call and kept in the field, so it reflects the markers
            // present at the last Update.
            this.footnotes = this.document.GetAnnotationMarkersOfType<FootnoteRangeStart>().ToList();
            int notesChanged = 0;
            foreach (FootnoteRangeStart footnote in this.footnotes)
            {
                Span referenceSpan = footnote.AssociadedSpan;
                string newText = footnote.GetNoteReferenceTextInCollection(this.footnotes.Select(f => (NoteRangeStartBase)f));

                // Comparing first leaves matching notes untouched; a call where every text already
                // matches returns false.
                if (referenceSpan.Text != newText)
                {
                    referenceSpan.Text = newText;
                    footnote.UpdateBodyDocumentMarks(newText);

                    notesChanged++;
                }
            }

            this.endnotes = this.document.GetAnnotationMarkersOfType<EndnoteRangeStart>().ToList();
            foreach (EndnoteRangeStart endnote in this.endnotes)
            {
                Span referenceSpan = endnote.AssociadedSpan;
                string newText = endnote.GetNoteReferenceTextInCollection(this.endnotes.Select(f => (NoteRangeStartBase)f));

                if (referenceSpan.Text != newText)
                {
                    referenceSpan.Text = newText;
                    endnote.UpdateBodyDocumentMarks(newText);

                    notesChanged++;
                }
            }

            return notesChanged > 0;
        }
    }
}
