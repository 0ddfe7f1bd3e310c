using System;
using System.Windows.Media;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents a footnote or an endnote in a document.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Body")]
    public class Note : ChildDocumentContainer
    {
        /// <summary>
        /// This is the attached to this note range end. It is only used to link the range start and range end to each other.
        /// This property is not copied.
        /// </summary>
        internal NoteRangeEndBase AssociatedRangeEnd { get; set; }

        private RadDocument body;

        /// <summary>
        /// Gets or sets the body of this note. The body is the document representing the actual footnote/endnote content.
        /// </summary>
        [XamlSerializable]
        public override RadDocument Body
        {
            get
            {
                return this.body;
            }
            set
            {
                // Null is rejected before the equality check, so Body can be null only on a note
                // whose body was never assigned.
                Guard.ThrowExceptionIfNull(value, "The new body could not be null.");

                // Assigning the same document again is a no-op, so the handler is not detached and
                // reattached and no change notifications fire.
                if (this.body != value)
                {
                    // Runs while the old body is still stored, so the handler can be unsubscribed
                    // from the outgoing document.
                    this.OnBodyChanging();
                    this.body = value;
                    // Applied to every assigned body, including ones built by the caller, so note
                    // content always lays out in flow mode with no margins or paragraph spacing.
                    Note.FixDocumentProperties(this.body);
                    // Runs after the field is updated, so the handler attaches to the new
                    // document.
                    this.OnBodyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the mark to be used for this note. The mark and reference text fields are highly correlated and in some cases
        /// the reference text will be overwritten.
        /// </summary>
        [XamlSerializable]
        public string CustomMark { get; set; }

        /// <summary>
        /// Gets a value indicating whether this note has custom mark.
        /// </summary>
        public bool HasCustomMark
        {
            get
            {
                // Both null and the empty string count as no custom mark.
                return !string.IsNullOrEmpty(this.CustomMark);
            }
        }

        /// <summary>
        /// Mutates the passed document in place and returns nothing; the caller keeps the same
        /// instance.
        /// </summary>
        internal static void FixDocumentProperties(RadDocument radDocument)
        {
            // Only an empty document is measured and arranged in the default size here; non-empty
            // documents are left to normal layout.
            if (radDocument.IsEmpty)
            {
                radDocument.MeasureAndArrangeInDefaultSize();
            }

            radDocument.LayoutMode = DocumentLayoutMode.Flow;
            radDocument.ParagraphDefaultSpacingAfter = 0;
            radDocument.ParagraphDefaultSpacingBefore = 0;
            radDocument.SectionDefaultPageMargin = Layout.Padding.Empty;
            radDocument.FlowModePadding = Layout.Padding.Empty;
        }

        /// <summary>
        /// Creates a new note that has the same content as the current one.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public Note CreateDeepCopy()
        {
            Note copy = new Note();

            // Body is null only when it was never set, so the copy then keeps its own unset body.
            if (this.Body != null)
            {
                copy.Body = this.Body.CreateDeepCopy(true);
            }

            // AssociatedRangeEnd is deliberately not copied; the copy starts unpaired.
            copy.CustomMark = this.CustomMark;

            return copy;
        }

        internal event EventHandler BodyContentChanged;

        /// <summary>
        /// Bridges the body document's PresentationChanged event to this note's BodyContentChanged
        /// event.
        /// </summary>
        private void BodyDocumentContentChanged(object sender, EventArgs e)
        {
            this.OnBodyContentChanged();
        }

        /// <summary>
        /// Creates a new footnote with the provided symbol as the mark and body.
        /// </summary>
        /// <param name="symbol">The mark to be used..</param>
        /// <param name="fontFamily">The font-family to be used for the symbol.</param>
        /// <returns>The newly created footnote.</returns>
        public static Note CreateCustomMarkFootnote(string symbol, FontFamily fontFamily = null)
        {
            return new Note()
            {
                CustomMark = symbol,
                Body = Note.CreateDefaultNoteBody(RadDocumentDefaultStyles.FootnoteTextStyleName,
                RadDocumentDefaultStyles.FootnoteReferenceStyleName, symbol, fontFamily)
            };
        }

        /// <summary>
        /// Creates a new endnote with the provided symbol as the mark and body.
        /// </summary>
        /// <param name="symbol">The mark to be used..</param>
        /// <param name="fontFamily">The font-family to be used for the symbol.</param>
        /// <returns>The newly created endnote.</returns>
        public static Note CreateCustomMarkEndnote(string symbol, FontFamily fontFamily = null)
        {
            return new Note()
            {
                CustomMark = symbol,
                Body = Note.CreateDefaultNoteBody(RadDocumentDefaultStyles.EndnoteTextStyleName,
                RadDocumentDefaultStyles.EndnoteReferenceStyleName, symbol, fontFamily)
            };
        }

        /// <summary>
        /// Creates a new footnote with the default mark and body.
        /// </summary>
        /// <returns>The newly created footnote.</returns>
        public static Note CreateDefaultFootnote()
        {
            return new Note()
            {
                Body = Note.CreateDefaultNoteBody(RadDocumentDefaultStyles.FootnoteTextStyleName,
                RadDocumentDefaultStyles.FootnoteReferenceStyleName, "*")
            };
        }

        /// <summary>
        /// Creates a new endnote with the default mark and body.
        /// </summary>
        /// <returns>The newly created endnote.</returns>
        public static Note CreateDefaultEndnote()
        {
            return new Note()
            {
                Body = Note.CreateDefaultNoteBody(RadDocumentDefaultStyles.EndnoteTextStyleName,
                RadDocumentDefaultStyles.EndnoteReferenceStyleName, "*")
            };
        }

        /// <summary>
        /// The body is one section with one paragraph holding the mark start, the symbol span, the
        /// mark end and a trailing space. For example, symbol "*" gives the inlines
        /// [start]["*"][end][" "].
        /// </summary>
        private static RadDocument CreateDefaultNoteBody(string noteTextStyle, string noteRefStyle, string symbol, FontFamily fontFamily = null)
        {
            NoteReferenceMarkStart noteReferenceMarkStart = new NoteReferenceMarkStart();
            NoteReferenceMarkEnd noteReferenceMarkEnd = new NoteReferenceMarkEnd();
            // The end mark is paired before either mark is placed in the paragraph, so both marks
            // are already linked when they are added.
            noteReferenceMarkEnd.PairWithStart(noteReferenceMarkStart);

            RadDocument document = new RadDocument();
            Section section = new Section();
            document.Sections.Add(section);
            Paragraph paragraph = new Paragraph();
            section.Blocks.Add(paragraph);
            paragraph.StyleName = noteTextStyle;

            paragraph.Inlines.Add(noteReferenceMarkStart);

            Span span = new Span(symbol);
            span.StyleName = noteRefStyle;
            // A null fontFamily leaves the font to the reference style.
            if (fontFamily != null)
            {
                span.FontFamily = fontFamily;
            }

            paragraph.Inlines.Add(span);
            paragraph.Inlines.Add(noteReferenceMarkEnd);
            // The trailing space keeps the mark out of the text typed after it.
            paragraph.Inlines.Add(new Span(" "));

            return document;
        }

        private void OnBodyContentChanged()
        {
            // Checks for subscribers first, because invoking a null event throws.
            if (this.BodyContentChanged != null)
            {
                this.BodyContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When overridden in a derived class, this method is called before the <see cref="ChildDocumentContainer.Body" /> is changed.
        /// </summary>
        protected override void OnBodyChanging()
        {
            base.OnBodyChanging();

            // Body is null on the first assignment, so there is no old handler to remove.
            if (this.Body != null)
            {
                this.Body.PresentationChanged -= this.BodyDocumentContentChanged;
            }
        }

        /// <summary>
        /// When overridden in a derived class, this method is called after the <see cref="ChildDocumentContainer.Body" /> is changed.
        /// </summary>
        protected override void OnBodyChanged()
        {
            base.OnBodyChanged();

            if (this.Body != null)
            {
                this.Body.PresentationChanged += this.BodyDocumentContentChanged;
            }
        }
    }
}
