/*
 * Builds a separate RadDocument that shows a misspelled word within its surrounding sentence. The
 * text from the sentence start to the word and from the word to the sentence end is copied as is.
 * The word itself is copied with its spans turned bold and red. The caret is anchored to the
 * word's insertion point while the later fragments are added, then restored there.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;

namespace Telerik.Windows.Documents.UI.Extensibility.SpellChecking
{
    static class SpellCheckingContextDocumentFactory
    {
        public static RadDocument Create(RadDocument mainDocument, TextRange incorrectWordRange)
        {
	        DocumentPosition mainStartPosition = new DocumentPosition(incorrectWordRange.StartPosition);
            PositionSentenceWalker.MoveToSentenceBegin(mainStartPosition);

            DocumentPosition mainEndPosition = new DocumentPosition(incorrectWordRange.EndPosition);
            PositionSentenceWalker.MoveToSentenceEnd(mainEndPosition);

            RadDocument context = new RadDocument();
            // Positions are compared by value, so when the word begins its sentence no leading
            // fragment is inserted.
            if (mainStartPosition != incorrectWordRange.StartPosition)
            {
                context.InsertFragmentPublicSubstitute(CreateFragment(mainDocument, mainStartPosition, incorrectWordRange.StartPosition));
            }

            // Anchoring before inserting the word lets RestorePositionFromBoxIndex return the
            // caret to this point after the following insertions shift the content.
            context.CaretPosition.MoveToLastPositionInDocument();
            context.CaretPosition.AnchorToCurrentBoxIndex();

            context.InsertFragmentPublicSubstitute(CreateFragmentForIncorrectWord(mainDocument, incorrectWordRange));

            if (mainEndPosition != incorrectWordRange.EndPosition)
            {
                // Trailing text is added only when the sentence extends past the word.
                context.InsertFragmentPublicSubstitute(CreateFragment(mainDocument, incorrectWordRange.EndPosition, mainEndPosition));
            }

            context.CaretPosition.RestorePositionFromBoxIndex();

            // Copies the main document's formatting-symbol setting so the context looks the same
            // as the source.
            context.ShowFormattingSymbols = mainDocument.ShowFormattingSymbols;
            return context;
        }

	    /// <summary>
	    /// Copies the word's range from the main document and restyles the spans in the copy; the
	    /// main document's spans are not changed by this loop.
	    /// </summary>
	    private static DocumentFragment CreateFragmentForIncorrectWord(RadDocument mainDocument, TextRange incorrectWordRange)
	    {
		    DocumentSelection selection = new DocumentSelection(mainDocument);
		    selection.SetSelectionStart(incorrectWordRange.StartPosition);
		    selection.AddSelectionEnd(incorrectWordRange.EndPosition);

		    DocumentFragment documentFragment = selection.CopySelectedDocumentElements(false);
		    foreach (DocumentElement documentElement in documentFragment.DocumentElementsList)
		    {
			    foreach (Span span in documentElement.EnumerateChildrenOfType<Span>())
			    {
				    span.FontWeight = FontWeights.Bold;
				    span.ForeColor = Colors.Red;
			    }
		    }

		    return documentFragment;
	    }

	    /// <summary>
	    /// Copies the document elements between the two positions through a temporary selection on
	    /// the given document.
	    /// </summary>
	    private static DocumentFragment CreateFragment(RadDocument document, DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            DocumentSelection selection = new DocumentSelection(document);
            selection.SetSelectionStart(fromPosition);
            selection.AddSelectionEnd(toPosition);

	        DocumentFragment documentFragment = selection.CopySelectedDocumentElements(false);
	        return documentFragment;

        }
    }
}
