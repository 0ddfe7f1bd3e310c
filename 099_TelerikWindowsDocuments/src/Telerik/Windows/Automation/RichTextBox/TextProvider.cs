/*
 * Implements the UI Automation text pattern for RadRichTextBox by handing out TextRangeProvider
 * instances built from DocumentPosition pairs. The constructor subscribes to the editor's
 * document, content and selection change events, and each one makes the peer raise the matching
 * text-pattern automation event. Only the whole-document range and the current selection are
 * served. Visible ranges, child ranges and point lookups throw NotSupportedException.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Automation.RichTextBox
{
    class TextProvider : ITextProvider
    {
        private readonly RadRichTextBox radRichTextBox;
        private readonly RadRichTextBoxAutomationPeer radRichTextBoxAutomationPeer;

        public TextProvider(RadRichTextBoxAutomationPeer radRichTextBoxAutomationPeer, RadRichTextBox radRichTextBox)
        {
            Guard.ThrowExceptionIfNull(radRichTextBox, "radRichTextBox");
            Guard.ThrowExceptionIfNull(radRichTextBoxAutomationPeer, "radRichTextBoxAutomationPeer");

            this.radRichTextBoxAutomationPeer = radRichTextBoxAutomationPeer;
            this.radRichTextBox = radRichTextBox;
            // Replacing the document and editing its content share one handler, so both raise
            // TextChanged.
            this.radRichTextBox.DocumentChanged += this.radRichTextBox_DocumentOrContentChanged;
            this.radRichTextBox.DocumentContentChanged += this.radRichTextBox_DocumentOrContentChanged;
            this.radRichTextBox.SelectionChanged += this.radRichTextBox_SelectionChanged;
        }

        void radRichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            this.radRichTextBoxAutomationPeer.RaiseAutomationEvent((AutomationEvents.TextPatternOnTextSelectionChanged));
        }

        void radRichTextBox_DocumentOrContentChanged(object sender, EventArgs e)
        {
            this.radRichTextBoxAutomationPeer.RaiseAutomationEvent((AutomationEvents.TextPatternOnTextChanged));
        }

        ITextRangeProvider ITextProvider.DocumentRange
        {
            get
            {
                // A new DocumentPosition starts at the beginning of the document. Only the end
                // position is moved to the last position, so the range spans the entire document.
                DocumentPosition startPosition = new DocumentPosition(this.radRichTextBox.Document);
                DocumentPosition endPosition = new DocumentPosition(this.radRichTextBox.Document);
                endPosition.MoveToLastPositionInDocument();
                return new TextRangeProvider(this.radRichTextBox, startPosition, endPosition);
            }
        }

        ITextRangeProvider[] ITextProvider.GetSelection()
        {
            // An empty selection yields an empty array rather than a collapsed range at the caret.
            if (this.radRichTextBox.Document.Selection.IsEmpty)
            {
                return new TextRangeProvider[0];
            }

            // Each selection range becomes its own provider. This matches the Multiple value
            // reported by SupportedTextSelection.
            return this.radRichTextBox.Document.Selection.Ranges.Select(
                range => new TextRangeProvider(this.radRichTextBox, range.StartPosition, range.EndPosition)).ToArray();
        }

        ITextRangeProvider[] ITextProvider.GetVisibleRanges()
        {
            throw new NotSupportedException();
        }

        ITextRangeProvider ITextProvider.RangeFromChild(IRawElementProviderSimple childElement)
        {
            throw new NotSupportedException();
        }

        ITextRangeProvider ITextProvider.RangeFromPoint(Point screenLocation)
        {
            throw new NotSupportedException();
        }

        SupportedTextSelection ITextProvider.SupportedTextSelection
        {
            get
            {
                return SupportedTextSelection.Multiple;
            }
        }
    }
}
