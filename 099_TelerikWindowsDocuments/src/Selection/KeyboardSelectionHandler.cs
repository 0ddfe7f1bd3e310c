/*
 * Extends the document selection when the caret moves while Shift is held.
 * HandleDocumentCaretPositionChanging must run before each caret move, because it copies the old
 * caret into lastCaretPosition. HandleDocumentCaretPositionChanged then uses that copy, but only
 * if Shift is down and the copy is still valid. If the selection is empty, the old caret becomes
 * the anchor; otherwise the selection end moves to the new caret. Either handler marks the copy
 * invalid while the document is being modified or its layout boxes are not built from content.
 */
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Selection
{
    public class KeyboardSelectionHandler
    {
        readonly RadDocument document;
        readonly DocumentPosition lastCaretPosition;
        /// <summary>
        /// Set true only by a Changing call that copied the caret. Any call made during
        /// modification or before layout resets it, so the Changed handler will not extend from an
        /// outdated anchor.
        /// </summary>
        bool isLastPositionValid;

        public KeyboardSelectionHandler( RadDocument document )
        {
            this.document = document;
            this.lastCaretPosition = new DocumentPosition( this.document.CaretPosition, false );
        }

        void UpdateSelection()
        {
            if( this.document.Selection.IsEmpty )
            {
                // The anchor is the caret as it stood before the move, not the current caret.
                this.document.Selection.AddSelectionStart( this.lastCaretPosition );
                this.document.Selection.AddSelectionEndInternal( this.document.CaretPosition, shouldExpandRanges: true, isLastParagraphSymbolSelected: false );
            }
            else
            {
                this.document.Selection.AddSelectionEndInternal( this.document.CaretPosition, shouldExpandRanges: true, isLastParagraphSymbolSelected: false );
            }
        }

        public void HandleDocumentCaretPositionChanging( bool shiftPressed )
        {
            if( this.document.IsModifyingDocument || !this.document.DocumentLayoutBox.AreLayoutBoxesCreatedFromContent )
            {
                this.isLastPositionValid = false;
                return;
            }

            this.lastCaretPosition.MoveToPosition( this.document.CaretPosition );
            this.isLastPositionValid = true;
        }

        public void HandleDocumentCaretPositionChanged( bool isSelectionInProgress, bool shiftPressed )
        {
            if( this.document.IsModifyingDocument || !this.document.DocumentLayoutBox.AreLayoutBoxesCreatedFromContent )
            {
                this.isLastPositionValid = false;
                return;
            }

            if( isSelectionInProgress )
            {
                return;
            }

            if( shiftPressed && this.isLastPositionValid )
            {
                this.UpdateSelection();
            }
        }
    }
}
