/*
 * Base for search commands, holding the search options and turning a search result into a
 * selection. On a hit, it moves the caret to the start of the match and selects the range. A miss
 * goes to HandleNotFoundResult, which does nothing unless a subclass overrides it.
 */
using System;
using Telerik.Windows.Documents.Fixed.Search;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public abstract class FindCommandBase : FixedDocumentViewerCommandBase
    {
        public FindCommandBase(FixedDocumentViewerBase viewer) : base(viewer)
        {
            // Options start from TextSearchOptions.Default and can be replaced through the setter
            // before executing.
            this.SearchOptions = TextSearchOptions.Default;
        }

        public TextSearchOptions SearchOptions { get; set; }

        internal virtual void HandleNotFoundResult()
        {
        }

        protected virtual void HandleSearchResult(SearchResult result)
        {
            if (this.Viewer == null || this.Viewer.Document == null)
            {
                return;
            }

            // The selection is cleared before the result is examined, so a null or NotFound result
            // also leaves nothing selected.
            this.Viewer.Document.Selection.Clear();

            if (result == null)
            {
                return;
            }

            if (result == SearchResult.NotFound)
            {
                this.HandleNotFoundResult();

                return;
            }

            // The caret is placed at the start of the match before the range is selected.
            this.Viewer.Document.CaretPosition.MoveToPosition(result.Range.StartPosition);
            this.Viewer.Select(result.Range);
        }
    }
}
