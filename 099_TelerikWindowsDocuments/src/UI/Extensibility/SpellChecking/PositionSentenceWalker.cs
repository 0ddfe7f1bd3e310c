/*
 * Moves a DocumentPosition to the beginning or end of its sentence for spell checking. A position
 * counts as a sentence start at a paragraph start. It also counts when the text before it in its
 * paragraph ends in spaces or tabs preceded by '.', '!', '?' or '…'. Both move methods step one
 * position at a time and test each one.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.UI.Extensibility.SpellChecking
{
    static class PositionSentenceWalker
    {
        private static readonly HashSet<char> CharsToIngore = new HashSet<char> { ' ', '\t' };
        private static readonly HashSet<char> SentenceDelimiters = new HashSet<char> { '.', '!', '?', '…' };

        /// <summary>
        /// Example: in "Hello. World", the position before W qualifies because a space precedes it
        /// and the scan back hits '.'. A position on the '.' itself, or on a formatting symbol,
        /// never qualifies.
        /// </summary>
        private static bool IsAtSentenceStart(DocumentPosition position)
        {
            if (DocumentPosition.IsAtParagraphStart(position))
            {
                return true;
            }

            SpanLayoutBox spanBox = position.GetCurrentSpanBox();
            if (spanBox != null)
            {
                if (spanBox.IsFormattingSymbol)
                {
                    return false;
                }

                int positionInSpan = position.GetCurrentPositionInSpan();
                char currentChar = spanBox.Text[positionInSpan];
                if (SentenceDelimiters.Contains(currentChar))
                {
                    return false;
                }
            }

            Paragraph paragraph = position.GetCurrentParagraphBox().AssociatedParagraph;
            DocumentPosition endPosition = new DocumentPosition(position);
            endPosition.MoveToStartOfDocumentElement(paragraph);
            string text = DocumentSelection.GetTextInRange(endPosition, position, true);

            // At least one space or tab must directly precede the position, so "Hello.World" has
            // no sentence start before W.
            if (string.IsNullOrEmpty(text) || !CharsToIngore.Contains(text[text.Length - 1]))
            {
                return false;
            }

            for (int i = (text.Length - 1); i >= 0; i--)
            {
                if (SentenceDelimiters.Contains(text[i]))
                {
                    return true;
                }

                if (!CharsToIngore.Contains(text[i]))
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests the current position before moving, so a position already at a sentence start
        /// stays put; stops at the document start if no earlier start exists.
        /// </summary>
        public static void MoveToSentenceBegin(DocumentPosition position)
        {
            do
            {
                if (IsAtSentenceStart(position))
                {
                    return;
                }
            }
                while (position.MoveToPrevious());
        }

        /// <summary>
        /// Steps forward to the next sentence start, then back one. Example: for "A b. C" it ends
        /// just after the '.', before the space. Without a later start, the position remains
        /// wherever MoveToNext last stopped.
        /// </summary>
        public static void MoveToSentenceEnd(DocumentPosition position)
        {
            while (position.MoveToNext())
            {
                if (IsAtSentenceStart(position))
                {
                    position.MoveToPrevious();
                    return;
                }
            }

            DocumentPosition endPosition = new DocumentPosition(position);
            endPosition.MoveToLastPositionInDocument();
        }
    }
}
