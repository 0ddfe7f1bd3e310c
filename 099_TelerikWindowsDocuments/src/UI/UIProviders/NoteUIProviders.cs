/*
 * Two concrete note providers, one for endnotes and one for footnotes, are each bound to their
 * note's range-start marker and take the note from it. A note counts as removed when its marker
 * has no root document or the marker's first layout box is removed. The two differ only in where
 * they look up layout info. Footnotes always use the current pass's section box. Endnotes use the
 * current section box in paged mode, and otherwise the last layout box of the document's last
 * section.
 */
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    using Telerik.Windows.Documents.Layout;

    /// <summary>
	/// Provides <see cref="System.Windows.UIElement"/> to an associated end note.
	/// </summary>
	public class EndnoteUIProvider : NoteUIProviderBase
	{
		public Model.Notes.EndnoteRangeStart EndnoteStart { get; private set; }

		public override bool IsRemoved
		{
			get
			{
				// The short-circuit reads FirstLayoutBox only while the marker is still attached
				// to a root document.
				return this.EndnoteStart.GetRootDocument() == null || this.EndnoteStart.FirstLayoutBox.IsRemoved;
			}
		}

		protected override Note Note
		{
			get
			{
				return this.EndnoteStart.Note;
			}
		}

		public EndnoteUIProvider(Model.Notes.EndnoteRangeStart endnoteStart)
		{
			this.EndnoteStart = endnoteStart;
		}

		internal override NoteLayoutInfo GetNoteLayoutInfo()
		{
			NoteLayoutInfo noteLayoutInfo = null;
			var document = this.CurrentUpdateContext.Presenter.Owner.Document;
			if (document.LayoutMode != Model.DocumentLayoutMode.Paged)
			{
				// Outside paged mode, the last section's last layout box is cast to
				// SectionLayoutBox and asked for this endnote's layout info.
				noteLayoutInfo = ((SectionLayoutBox)document.Sections.Last.LastLayoutBox).GetEndnoteLayoutInfo(this.EndnoteStart);
			}
			else
			{
				noteLayoutInfo = this.CurrentUpdateContext.CurrentSectionBox.GetEndnoteLayoutInfo(this.EndnoteStart);
			}

			return noteLayoutInfo;
		}
	}

	/// <summary>
	/// Provides <see cref="System.Windows.UIElement"/> to an associated footnote.
	/// </summary>
	public class FootnoteUIProvider : NoteUIProviderBase
	{
		public Model.Notes.FootnoteRangeStart FootnoteStart { get; private set; }

		public override bool IsRemoved
		{
			get
			{
				return this.FootnoteStart.GetRootDocument() == null || this.FootnoteStart.FirstLayoutBox.IsRemoved;
			}
		}

		protected override Note Note
		{
			get
			{
				return this.FootnoteStart.Note;
			}
		}

		public FootnoteUIProvider(Model.Notes.FootnoteRangeStart footnoteStart)
		{
			this.FootnoteStart = footnoteStart;
		}

		internal override NoteLayoutInfo GetNoteLayoutInfo()
		{
			var layoutInfo = this.CurrentUpdateContext.CurrentSectionBox.GetFootnoteLayoutInfo(this.FootnoteStart);
			return layoutInfo;
		}
	}
}
