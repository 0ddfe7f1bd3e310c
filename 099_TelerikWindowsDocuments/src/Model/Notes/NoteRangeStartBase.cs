namespace Telerik.Windows.Documents.Model.Notes
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;

    /// <summary>
    /// Represents the beginning of a note range (footnote or endnote).
    /// </summary>
    public abstract class NoteRangeStartBase : MarkRangeStartBase
    {
        /// <summary>
        /// Gets the note.
        /// </summary>
        /// <value>
        /// The note.
        /// </value>
        public Note Note
        {
            get
            {
                if (this.End != null)
                {
                    return ((NoteRangeEndBase)this.End).Note;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has custom mark.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has custom mark; otherwise, <c>false</c>.
        /// </value>
        public bool HasCustomMark
        {
            get
            {
                Note note = this.Note;
                return note != null && note.HasCustomMark;
            }
        }

        /// <summary>
        /// Gets the associated note default style name, used to format default note marks in the document.
        /// </summary>
        /// <value>
        /// The name of the style.
        /// </value>
        public abstract string NoteStyleName { get; }

        /// <summary>
        /// Copies the content from the specified element.
        /// </summary>
        /// <param name="fromElement">From element.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        #region Core implementation

        internal SectionLayoutBox GetCurrentSectionBox()
        {
            // Needs FirstLayoutBox, so the element must already be laid out.
            return this.FirstLayoutBox.GetCurrentSectionBox();
        }

        /// <summary>
        /// Number = count of earlier notes in the same numbering run + first number. Earlier notes
        /// that don't count are custom marks, notes not laid out, and notes in another section or
        /// page when numbering restarts. With first number 1 and three earlier notes, one of them
        /// custom, the result is 3 - 1 + 1 = 3.
        /// </summary>
        internal string GetNoteReferenceTextInCollection(IEnumerable<NoteRangeStartBase> footnoteCollection)
        {
            if (this.HasCustomMark)
            {
                return this.Note.CustomMark;
            }

            SectionLayoutBox sectionBox = this.GetCurrentSectionBox();
            Section section = sectionBox.AssociatedSection;
            NumberingRestartType numberingRestartType;
            Telerik.Windows.Documents.Lists.ListNumberingFormat listNumberingFormat;
            int notesFirstNumber;
            this.GetNoteSettings(section, out numberingRestartType, out listNumberingFormat, out notesFirstNumber);

            bool numberFound = false;
            int numberIndex = 0;
            int beforeCount = 0;
            foreach (NoteRangeStartBase noteStart in footnoteCollection)
            {
                if (noteStart == this)
                {
                    numberFound = true;
                    break;
                }
                else
                {
                    beforeCount++;

                    if (noteStart.HasCustomMark)
                    {
                        numberIndex++;
                    }
                    else
                    {
                        SectionLayoutBox currentSectionBox = noteStart.GetCurrentSectionBox();
                        if (currentSectionBox == null)
                        {
                            numberIndex++;
                        }
                        else
                        {
                            if (numberingRestartType == NumberingRestartType.EachSection &&
                                currentSectionBox.AssociatedSection != section)
                            {
                                numberIndex++;
                            }
                            else if (numberingRestartType == NumberingRestartType.EachPage &&
                                currentSectionBox != sectionBox)
                            {
                                numberIndex++;
                            }
                        }
                    }
                }
            }
            if (numberFound)
            {
                return Telerik.Windows.Documents.Lists.ListItemStringFormatter.GetBulletString(listNumberingFormat, beforeCount - numberIndex + notesFirstNumber);
            }
            else
            {
                // The marker isn't in the given collection, so no number can be given.
                return DEFAULT_TEXT;
            }
        }

        #endregion

        #region Span

        internal Telerik.Windows.Documents.Model.Span CreateSpan()
        {
            Telerik.Windows.Documents.Model.Span stub = null;
            Telerik.Windows.Documents.Model.Notes.Note note = this.Note;
            if (note != null && note.HasCustomMark)
            {
                stub = new Telerik.Windows.Documents.Model.Span(note.CustomMark);
                
            }
            else
            {
                stub = new Telerik.Windows.Documents.Model.Span(DEFAULT_TEXT);
            }

            // The style is applied even to custom marks.
            stub.StyleName = this.NoteStyleName;

            return stub;
        }

        /// <summary>
        /// Updates the associated via range start inner spans.
        /// </summary>
        public override void UpdateAssociatedSpan()
        {
            var associatedSpan = this.AssociadedSpan;
            if (associatedSpan != null && this.Note != null)
            {
                // Sets the inline mark and any reference marks in the note body to the same text.
                string text = this.GetNoteReferenceText();
                associatedSpan.Text = text;
                this.UpdateBodyDocumentMarks(text);
            }
        }

        private string GetNoteReferenceText()
        {
            RadDocument document = this.GetRootDocument();

            if (document == null)
            {
                return DEFAULT_TEXT;
            }

            List<NoteRangeStartBase> markCollection = this.GetNotesCollection(document).ToList();
            return this.GetNoteReferenceTextInCollection(markCollection);
        }

        /// <summary>
        /// Updates the body document displayed text via body child marks if any.
        /// </summary>
        /// <param name="markText">The text to update displayed marks with.</param>
        public void UpdateBodyDocumentMarks(string markText)
        {
            bool isChanged = false;
            // Note and its Body are dereferenced without checks; the shown caller checks only
            // Note.
            foreach (NoteReferenceMarkStart noteMark in this.Note.Body.EnumerateChildrenOfType<NoteReferenceMarkStart>())
            {
                if (noteMark.MarkText != markText)
                {
                    noteMark.MarkText = markText;
                    isChanged = true;
                }
            }

            // The body refreshes once, and only when some mark text changed.
            if (isChanged)
            {
                this.Note.Body.RaisePresentationChanged(true);
            }
        }
        #endregion
        #region Helper methods

        /// <summary>
        /// Gets all note (footnote or endnote) range starts belonging to the note.
        /// </summary>
        protected abstract IEnumerable<NoteRangeStartBase> GetNotesCollection(RadDocument doc);

        /// <summary>
        /// Gets the note settings.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="restartType">Type of the restart.</param>
        /// <param name="numberingFormat">The numbering format.</param>
        /// <param name="notesFirstNumber">The starting note number.</param>
        protected abstract void GetNoteSettings(Section section, out NumberingRestartType restartType, out Telerik.Windows.Documents.Lists.ListNumberingFormat numberingFormat, out int notesFirstNumber);
        #endregion
    }
}
