/*
 * Ties an end-of-range marker for a footnote or endnote to the Note that holds its body document,
 * and keeps them linked. The Note setter detaches the old note by clearing its back-reference and
 * unsubscribing from BodyContentChanged and BodyChanged. It then stores the new note, recomputes
 * the shared annotation ID and attaches in reverse order. Body content edits invalidate the layout
 * of the start marker's boxes and raise presentation change on the root document. Body replacement
 * points the new body back at the main document.
 */
namespace Telerik.Windows.Documents.Model.Notes
{
    using System;
    using System.Windows.Markup;

    /// <summary>
    /// Represents the end of an range of a note (footnote or endnote.)
    /// </summary>
    [ContentProperty("Note")]
    public abstract class NoteRangeEndBase : MarkRangeEndBase, IContainChildDocument
    {
        /// <summary>
        /// Backing field for Note. The setter must be used so that event subscriptions and the
        /// note's back-reference stay in sync.
        /// </summary>
        private Note note;

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        /// <value>
        /// The note.
        /// </value>
        [XamlSerializable]
        public Note Note
        {
            get
            {
                return this.note;
            }
            set
            {
                if (this.note == value)
                {
                    return;
                }

                this.NoteChanging();
                this.note = value;
                // Runs after the assignment because UpdateAnnotationID reads the new note.
                this.UpdateAnnotationID();
                this.NoteChanged();
            }
        }

        /// <summary>
        /// Updates the AnnotationID of this element.
        /// </summary>
        public override void UpdateAnnotationID()
        {
            if (this.note == null)
            {
                return;
            }

            // Start and end get the same ID, derived from the note's hash code, which pairs the
            // two markers. Nothing is set until a Start exists.
            int annotationId = this.Note.GetHashCode();
            if (this.Start != null)
            {
                this.AnnotationID = annotationId;
                this.Start.AnnotationID = annotationId;
            }
        }

        private void NoteChanging()
        {
            if (this.Note != null)
            {
                // The back-reference is cleared only if it still points here, so a note already
                // re-associated with another end keeps that link.
                if (this.Note.AssociatedRangeEnd == this)
                {
                    this.Note.AssociatedRangeEnd = null;
                }

                this.Note.BodyContentChanged -= this.BodyContentChanged;

                ((IContainChildDocument)this).OnChildDocumentContainerChanging();
            }
        }

        private void NoteChanged()
        {
            if (this.Note != null)
            {
                this.Note.AssociatedRangeEnd = this;
                this.Note.BodyContentChanged += this.BodyContentChanged;

                ((IContainChildDocument)this).OnChildDocumentContainerChanged();
            }
        }

        /// <summary>
        /// A change in the note text alters what is shown for the reference, so the start marker's
        /// layout boxes are invalidated.
        /// </summary>
        private void BodyContentChanged(object sender, EventArgs e)
        {
            if (this.Start != null)
            {
                this.Start.InvalidateAssociatedBoxesLayout();

                RadDocument document = this.GetRootDocument();
                if (document != null)
                {
                    document.RaisePresentationChanged(true);
                }
            }
        }

        /// <summary>
        /// Copies the content from the specified element.
        /// </summary>
        /// <param name="fromElement">From element.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        /// <summary>
        /// Copies the properties from the specified element.
        /// </summary>
        /// <param name="fromElement">From element.</param>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);

            NoteRangeEndBase fromNoteElement = (NoteRangeEndBase)fromElement;
            if (fromNoteElement.Note != null)
            {
                // A deep copy is made because a Note holds a single AssociatedRangeEnd, which the
                // setter reassigns to the copy. Sharing one Note would move it away from the
                // source.
                this.Note = fromNoteElement.Note.CreateDeepCopy();
            }
        }

        void IContainChildDocument.SetMainDocument(RadDocument document)
        {
            // The body is updated only when its main document actually changes. The main-document
            // layout box is cleared when the marker is detached, that is, when the document is
            // null.
            if (this.Note.Body != null && this.Note.Body.MainDocument != document)
            {
                this.Note.Body.MainDocument = document;
                this.Note.Body.AssociatedLayoutBoxInMainDocument = document != null ? this.FirstLayoutBox : null;
            }
        }

        void IContainChildDocument.OnChildDocumentContainerChanging()
        {
            this.Note.BodyChanged -= this.Note_BodyChanged;
        }

        void IContainChildDocument.OnChildDocumentContainerChanged()
        {
            this.Note.BodyChanged += this.Note_BodyChanged;
        }

        /// <summary>
        /// A replaced body does not yet know the main document, so it is reconnected here. Nothing
        /// happens while the marker is outside any document.
        /// </summary>
        private void Note_BodyChanged(object sender, EventArgs e)
        {
            RadDocument document = this.GetRootDocument();

            if (document != null)
            {
                ((IContainChildDocument)this).SetMainDocument(document);
            }
        }
    }
}
