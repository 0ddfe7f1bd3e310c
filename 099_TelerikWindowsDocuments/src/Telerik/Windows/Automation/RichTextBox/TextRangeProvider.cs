/*
 * Represents a span of a RadRichTextBox document between two DocumentPositions for UI Automation
 * clients. GetText reads the span through a separate DocumentSelection, while Select and
 * AddToSelection change the editor's own document selection. Clone builds new DocumentPosition
 * objects from both endpoints instead of sharing them. Comparison, movement, search, children and
 * scrolling throw NotSupportedException. GetAttributeValue reports NotSupported, and
 * GetBoundingRectangles returns an empty array.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Text;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Automation.RichTextBox
{
    public class TextRangeProvider : ITextRangeProvider
    {
        private readonly RadRichTextBox radRichTextBox;
        private readonly DocumentPosition startPosition;
        private readonly DocumentPosition endPosition;

        public TextRangeProvider(RadRichTextBox radRichTextBox, DocumentPosition startPosition, DocumentPosition endPosition)
        {
            this.startPosition = startPosition;
            this.endPosition = endPosition;
            this.radRichTextBox = radRichTextBox;
        }

        void ITextRangeProvider.AddToSelection()
        {
            // Unlike Select, this begins with AddSelectionStart instead of SetSelectionStart, so
            // the editor's existing selection is not reset first.
            this.radRichTextBox.Document.Selection.AddSelectionStart(this.startPosition);
            this.radRichTextBox.Document.Selection.AddSelectionEnd(this.endPosition);
        }

        ITextRangeProvider ITextRangeProvider.Clone()
        {
            return new TextRangeProvider(this.radRichTextBox, new DocumentPosition(this.startPosition), new DocumentPosition(this.endPosition));
        }

        bool ITextRangeProvider.Compare(ITextRangeProvider range)
        {
            throw new NotSupportedException();
        }

        int ITextRangeProvider.CompareEndpoints(TextPatternRangeEndpoint endpoint, ITextRangeProvider targetRange, TextPatternRangeEndpoint targetEndpoint)
        {
            // The target is validated first. A foreign range type or a range over a different
            // document gives ArgumentException before the NotSupportedException.
            ValidateTextRangeTypeAndThrowException(targetRange);

            throw new NotSupportedException();
        }

        void ITextRangeProvider.ExpandToEnclosingUnit(TextUnit unit)
        {
            throw new NotSupportedException();
        }

        ITextRangeProvider ITextRangeProvider.FindAttribute(int attribute, object value, bool backward)
        {
            throw new NotSupportedException();
        }

        ITextRangeProvider ITextRangeProvider.FindText(string text, bool backward, bool ignoreCase)
        {
            throw new NotSupportedException();
        }

        object ITextRangeProvider.GetAttributeValue(int attributeId)
        {
            // Every attribute id gets the NotSupported marker instead of an exception.
            return AutomationElementIdentifiers.NotSupported;
        }

        double[] ITextRangeProvider.GetBoundingRectangles()
        {
            // An empty array reports no on-screen rectangles for the range.
            return new double[0];
        }

        IRawElementProviderSimple[] ITextRangeProvider.GetChildren()
        {
            throw new NotSupportedException();
        }

        IRawElementProviderSimple ITextRangeProvider.GetEnclosingElement()
        {
            throw new NotSupportedException();
        }

        string ITextRangeProvider.GetText(int maxLength)
        {
            // -1 means no limit. Any other negative value throws, and 0 is allowed and yields an
            // empty string.
            if (maxLength != -1)
            {
                Guard.ThrowExceptionIfLessThan(0, maxLength, "maxLength");
            }
            // A separate selection object is used to extract the text, so the editor's visible
            // selection is left as it was.
            DocumentSelection selection = new DocumentSelection(this.radRichTextBox.Document);
            selection.SetSelectionStart(this.startPosition);
            selection.AddSelectionEnd(this.endPosition);
            string result = selection.GetSelectedText();

            // Example: for the text "Hello world", maxLength 5 returns "Hello". Both maxLength 20
            // and maxLength -1 return the whole text.
            if (result.Length <= maxLength || maxLength == -1)
            {
                return result;
            }

            return result.Substring(0, maxLength);
        }

        int ITextRangeProvider.Move(TextUnit unit, int count)
        {
            throw new NotSupportedException();
        }

        void ITextRangeProvider.MoveEndpointByRange(TextPatternRangeEndpoint endpoint, ITextRangeProvider targetRange, TextPatternRangeEndpoint targetEndpoint)
        {
            throw new NotSupportedException();
        }

        int ITextRangeProvider.MoveEndpointByUnit(TextPatternRangeEndpoint endpoint, TextUnit unit, int count)
        {
            throw new NotSupportedException();
        }

        void ITextRangeProvider.RemoveFromSelection()
        {
            throw new NotSupportedException();
        }

        void ITextRangeProvider.ScrollIntoView(bool alignToTop)
        {
            throw new NotSupportedException();
        }

        void ITextRangeProvider.Select()
        {
            // SetSelectionStart resets the editor's selection before the end is added, so the
            // selection becomes exactly this span.
            this.radRichTextBox.Document.Selection.SetSelectionStart(this.startPosition);
            this.radRichTextBox.Document.Selection.AddSelectionEnd(this.endPosition);
        }

        private TextRangeProvider ValidateTextRangeTypeAndThrowException(ITextRangeProvider range)
        {
            TextRangeProvider textRange = range as TextRangeProvider;
            // Ranges are matched by Document reference, so a range made by another editor instance
            // sharing the same document also passes.
            if (textRange == null || textRange.radRichTextBox.Document != this.radRichTextBox.Document)
            {
                throw new ArgumentException("Wrong text range.");
            }
            return textRange;
        }
    }
}
