using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A view of a document in the container (web layout, print layout, a printed page): its owner, scrolling, the
    /// caret, and the mapping between view points and document positions.
    /// </summary>
    public interface IDocumentEditorPresenter
    {
        RadRichTextBox Owner { get; set; }

        bool IsFocusable { get; set; }

        void UpdateCaretSize();

        Point GetDocumentPointFromViewPoint(Point viewPoint);

        void DoOnDocumentChanging();

        void ShowDropMarker(DocumentPosition position);

        void MoveDropMarker(DocumentPosition documentPosition);

        void HideDropMarker();

        bool IsFocused { get; }

        HorizontalAlignment HorizontalAlignment { get; set; }

        double HorizontalOffset { get; }

        double VerticalOffset { get; }

        double ViewportWidth { get; }

        double ViewportHeight { get; }

        double ScrollableWidth { get; }

        double ScrollableHeight { get; }

        void ScrollToHorizontalOffset(double offset);

        void ScrollToVerticalOffset(double offset);

        void UpdateScrollOffsetFromDocumentPosition(DocumentPosition position);

        void HandlePageUp();

        void HandlePageDown();

        void InvalidatePresenterMeasure();

        void InvalidatePresenterArrange();

        void UpdateLayout();

        void ScrollToNote(Note note);

        Rect GetCurrentSectionBoundsInView();

        void ShowCaret();

        void HideCaret();

        void FocusCaret();

        void RecreateUI();

        void UpdateProofingTextDecoration();

        Point GetViewPointFromDocumentPosition(DocumentPosition position);

        DocumentPosition GetDocumentPositionFromViewPoint(Point viewPoint);
    }
}
