/*
 * Turns text typed at the caret into document edits, covering plain input, IME composition, a
 * "=rand(...)" shortcut and automatic hyperlinks. The constructor subscribes to the caret's
 * TextInserted and ImeCaretMoved events, and TextInserted dispatches on the caret's InputState to
 * the plain or the IME path. All edits go through CaretCommandTranslator, which is the page
 * presenter's owner when that owner handles text input commands, or otherwise a RadDocumentEditor
 * over the owner's document. The IME path keeps state across events: imeStartPosition marks where
 * the composition began and insertIMETextCommandContext holds its text; both are set when a
 * composition starts and cleared when it is persisted or cancelled.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI
{
    public class CaretTextInputHandler
    {
        /// <summary>
        /// Matched hyperlink text starting with this prefix, compared case-insensitively, gets
        /// HttpProtocolPrefix prepended to form the link address.
        /// </summary>
        private const string WorldWideWebPrefix = "www";
        private const string HttpProtocolPrefix = "http://";
        /// <summary>
        /// Prepended to any text that matches the email pattern before it becomes the hyperlink
        /// address.
        /// </summary>
        private const string SmtpProtocolPrefix = "mailto:";

        /// <summary>
        /// Typed text ending with this space, like text ending with a line break, triggers the
        /// hyperlink check on the text before it; the Substring calls that split it off assume it
        /// is one character long.
        /// </summary>
        private const string AutoHyperlinkActivationSymbol = " ";

        private readonly IUILayerContainer pagePresenter;
        private readonly Caret caretUI;

        /// <summary>
        /// Context of the composition in progress; created when a new composition starts, updated
        /// on each change, and set to null once the composition is persisted.
        /// </summary>
        private InsertIMETextCommandContext insertIMETextCommandContext;

        /// <summary>
        /// Start of the current IME composition, anchored to its box index; null means no
        /// composition is tracked, which both IME handlers check first.
        /// </summary>
        private DocumentPosition imeStartPosition;

        private ITextInputCommandsHandler caretCommandTranslator;

        internal ITextInputCommandsHandler CaretCommandTranslator
        {
            get
            {
                // Resolved lazily on first use instead of in the constructor, then cached for all
                // later commands.
                if (this.caretCommandTranslator == null)
                {
                    this.caretCommandTranslator = this.pagePresenter.Owner as ITextInputCommandsHandler;
                }
                if (this.caretCommandTranslator == null)
                {
                    // The pagePresenter could be for FlowDocument.
                    this.caretCommandTranslator = new RadDocumentEditor(this.pagePresenter.Owner.Document);
                }

                return this.caretCommandTranslator;
            }
        }

        public CaretTextInputHandler(IUILayerContainer pagePresenter, Caret caretUI)
        {
            this.pagePresenter = pagePresenter;
            this.caretUI = caretUI;

            this.caretUI.TextInserted += this.CaretUI_TextInserted;
            this.caretUI.ImeCaretMoved += this.CaretUI_ImeCaretMoved;
        }

        /// <summary>
        /// Moves the document caret to the IME's caret index, counted in characters from
        /// imeStartPosition. It walks forward inline by inline, subtracting each span's length
        /// until the index falls inside one; e.g. index 7 with spans of length 4 and 5 skips the
        /// first (7 - 4 = 3) and lands at offset 3 in the second.
        /// </summary>
        private void CaretUI_ImeCaretMoved(object sender, ImeCaretMovedEventArgs e)
        {
            if (this.imeStartPosition == null)
            {
                // This could happen if something from IME gets out of sync and caret's InputState gets to Ime, even
                // if we didn't enter it with TextInserted.
                return;
            }

            // Brings the start position back to the box index stored by AnchorToCurrentBoxIndex
            // before its inline box is read.
            this.imeStartPosition.RestorePositionFromBoxIndex();

            SpanLayoutBox spanBox = this.imeStartPosition.GetCurrentInlineBox() as SpanLayoutBox;
            int positionInSpan = e.CaretIndex;

            DocumentPosition currentPosition = new DocumentPosition(this.imeStartPosition);

            // Navigate to the position.
            while (spanBox != null && positionInSpan >= spanBox.Text.Length)
            {
                // We use ">=" instead of ">" because we want to always choose the more-inner inline and not an inline on the edge.
                // What we achieve with this is - if we are in the beginning of one inline and end of another the IME will fire inside the more-inner inline
                // so we will set the caret there.
                positionInSpan -= spanBox.Text.Length;
                currentPosition.MoveToNextInline();
                spanBox = currentPosition.GetCurrentInlineBox() as SpanLayoutBox;
            }

            // If the walk runs past the last inline or reaches an inline that is not a span, the
            // caret is left where it was.
            if (spanBox != null)
            {
                this.pagePresenter.Owner.Document.CaretPosition.MoveToInline(currentPosition.GetCurrentInlineBox(), positionInSpan);
            }
        }

        /// <summary>
        /// Ignores input when there is no owner or the owner is read-only.
        /// </summary>
        private void CaretUI_TextInserted(object sender, TextInsertedEventArgs e)
        {
            if (this.pagePresenter.Owner == null || this.pagePresenter.Owner.IsReadOnly)
            {
                return;
            }

            RadDocument document = this.pagePresenter.Owner.Document;

            // Standard means no IME composition; every other state takes the IME path.
            if (this.caretUI.InputState == InputStates.Standard)
            {
                this.HandleTextInsertedWithoutIme(document, e.Text);
            }
            else
            {
                this.HandleTextInsertedWithIme(document, e.Text, e);
            }
        }

        /// <summary>
        /// Plain input path: drops any leftover IME start, then handles, in order, the "=rand"
        /// shortcut, automatic hyperlinks and ordinary insertion.
        /// </summary>
        private void HandleTextInsertedWithoutIme(RadDocument document, string text)
        {
            this.imeStartPosition = null;

            // With AcceptsReturn off every CRLF pair is removed, so text that is only a line break
            // becomes empty and is dropped by the next check.
            if (this.pagePresenter.Owner != null && !this.pagePresenter.Owner.AcceptsReturn)
            {
                // When pressing enter we execute the ExecuteCommands command, therefore we don't need to insert the text.
                text = text.Replace("\r\n", string.Empty);
            }

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (this.pagePresenter.Owner != null && document != null)
            {
                // The shortcut applies only with no selection and text ending in a line break,
                // when the span before the caret ends with ")" and the first layout box of that
                // span starts with "=".
                if (document.Selection.IsEmpty && text.EndsWith("\r\n"))
                {
                    // We should have a position not in the beginning of a span.
                    DocumentPosition positionBeforeNewLine = new DocumentPosition(document.CaretPosition);
                    // Stepping back one position places it inside the span just typed rather than
                    // at the start of whatever follows.
                    positionBeforeNewLine.MoveToPrevious();

                    // Find the previous span
                    SpanLayoutBox spanBox = positionBeforeNewLine.GetCurrentSpanBox();

                    if (spanBox != null && spanBox.Text.EndsWith(")"))
                    {
                        SpanLayoutBox firstLayoutInSpan = spanBox.AssociatedDocumentElement.FirstLayoutBox as SpanLayoutBox;
                        if (firstLayoutInSpan != null && firstLayoutInSpan.Text.StartsWith("="))
                        {
                            int paragraphCount;
                            int sentencePerParagraphCount;

                            // For a valid command the whole command span up to the caret is
                            // selected, and the text to insert becomes the generated sample, which
                            // then replaces that selection.
                            if (this.CheckTextCommand(spanBox.AssociatedSpan.Text, out paragraphCount, out sentencePerParagraphCount))
                            {
                                DocumentPosition startPosition = new DocumentPosition(document);
                                startPosition.MoveToStartOfDocumentElement(spanBox.AssociatedSpan);

                                DocumentPosition endPosition = new DocumentPosition(document.CaretPosition);

                                document.Selection.SetSelectionStart(startPosition);
                                document.Selection.AddSelectionEnd(endPosition);

                                text = this.GetTextToReplace(paragraphCount, sentencePerParagraphCount);
                            }
                        }
                    }
                }

                // With no selection and AutoInsertHyperlinks on, text ending in a line break or a
                // space is split: the body is inserted, the text before the caret is checked for a
                // link, then the terminator is inserted after it. E.g. a single typed space gives
                // an empty body (skipped by InsertText), the link check, then the space.
                if (document.Selection.IsEmpty)
                {
                    string insertedText = text;
                    string remainingText = "";

                    if (pagePresenter.Owner.AutoInsertHyperlinks)
                    {
                        // add new line or space
                        if (text.EndsWith("\r\n"))
                        {
                            insertedText = text.Substring(0, text.Length - "\r\n".Length);
                            remainingText = "\r\n";
                            InsertText(insertedText);
                            HandleAutoHyperlink(document);
                            InsertText(remainingText);
                            return;
                        }
                        else if (text.EndsWith(AutoHyperlinkActivationSymbol))
                        {
                            // The activation symbol is one character, so only the last character
                            // is split off.
                            insertedText = text.Substring(0, text.Length - 1);
                            remainingText = text.Substring(text.Length - 1);
                            InsertText(insertedText);
                            HandleAutoHyperlink(document);
                            InsertText(remainingText);
                            return;
                        }
                        else
                        {
                            InsertText(text);
                            return;
                        }
                    }
                    InsertText(text);
                    return;
                }
                else
                {
                    // A non-empty selection, including one set by the shortcut above, is replaced
                    // by plain insertion without the hyperlink check.
                    InsertText(text);
                }
            }
        }

        /// <summary>
        /// Composition path: the first event of a composition disables undo and records the start
        /// at the caret, or at the start of the first selection range, anchored to its box index;
        /// later events reuse that start.
        /// </summary>
        private void HandleTextInsertedWithIme(RadDocument document, string text, TextInsertedEventArgs e)
        {
            // Avoid recording master commands while in IME.
            if (this.imeStartPosition == null)
            {
                document.History.CanUndo = false;

                if (document.Selection.IsEmpty)
                {
                    this.imeStartPosition = new DocumentPosition(document.CaretPosition, false);
                }
                else
                {
                    this.imeStartPosition = new DocumentPosition(document.Selection.Ranges.First.StartPosition);
                }

                this.imeStartPosition.AnchorToCurrentBoxIndex();
            }

            if (this.pagePresenter.Owner != null && document != null)
            {
                // Empty composition text cancels it: undo is re-enabled, the last history entry is
                // undone, its redo is discarded and the start is cleared.
                if (string.IsNullOrEmpty(text))
                {
                    document.History.CanUndo = true;
                    document.History.Undo();
                    document.History.ClearRedoStack();

                    this.imeStartPosition = null;

                    return;
                }

                // A new composition is inserted with history logging on, so it becomes a history
                // entry; the start is then re-anchored to where the command reports the IME text
                // begins.
                if (e.ShouldStartNewComposition)
                {
                    this.insertIMETextCommandContext = new InsertIMETextCommandContext(document, text, this.pagePresenter.Owner.GetCurrentSpanStyle().ExtractStyleFromLocalProperties());
                    this.ExecuteIMECommand(document, this.insertIMETextCommandContext, false);
                    this.imeStartPosition = new DocumentPosition(this.insertIMETextCommandContext.IMEStartPosition, false);
                    this.imeStartPosition.AnchorToCurrentBoxIndex();
                }
                else if (this.insertIMETextCommandContext != null)
                {
                    Guard.ThrowExceptionIfNull(this.insertIMETextCommandContext, "insertIMETextCommandContext");

                    // Updates run only when UpdateText reports a change, with the selection
                    // cleared first and history logging suppressed.
                    if (this.insertIMETextCommandContext.UpdateText(text))
                    {
                        document.Selection.Clear();
                        this.insertIMETextCommandContext.CurrentInputEvent = InputEvents.OnTextInputUpdate;
                        this.ExecuteIMECommand(document, this.insertIMETextCommandContext, true);
                    }
                }

                // Persisting commits the text as OnTextInput with logging suppressed, re-enables
                // undo and clears both pieces of IME state, so the next event begins a fresh
                // composition.
                if (e.ShouldPersist)
                {
                    Guard.ThrowExceptionIfNull(this.insertIMETextCommandContext, "insertIMETextCommandContext");

                    this.insertIMETextCommandContext.CurrentInputEvent = InputEvents.OnTextInput;
                    this.ExecuteIMECommand(document, this.insertIMETextCommandContext, true);

                    document.History.CanUndo = true;
                    this.insertIMETextCommandContext = null;
                    this.imeStartPosition = null;
                }
            }
        }

        /// <summary>
        /// Finds the text ending at the caret and turns it into a hyperlink when it matches the
        /// owner's HyperlinkPattern or EmailPattern, ignoring case; nothing happens if the caret's
        /// inline is already inside a hyperlink.
        /// </summary>
        private void HandleAutoHyperlink(RadDocument document)
        {
            if (document.CaretPosition.GetCurrentInlineBox().AssociatedInline.IsInHyperlink)
            {
                return;
            }

            DocumentPosition endPosition = new DocumentPosition(document.CaretPosition);
            SpanLayoutBox spanBox = null;
            // At offset 0 the caret sits at the start of the next inline, so the candidate span is
            // the previous inline, stepping over one revision range end if it is there.
            if (endPosition.GetCurrentPositionInSpan() == 0)
            {
                DocumentPosition tmpPosition = new DocumentPosition(document.CaretPosition);
                tmpPosition.MoveToPreviousInline();
                InlineLayoutBox currentInlineBox = tmpPosition.GetCurrentInlineBox();
                if (currentInlineBox != null && currentInlineBox.AssociatedInline is RevisionRangeEnd)
                {
                    currentInlineBox = tmpPosition.GetPreviousInlineBox();
                }

                spanBox = currentInlineBox as SpanLayoutBox;
            }
            else
            {
                spanBox = endPosition.GetCurrentInlineBox() as SpanLayoutBox;
            }

            if (spanBox != null)
            {
                // The candidate text reaches back across preceding sibling inline boxes until one
                // is a formatting symbol or none remains; the regex then decides whether it is a
                // link.
                InlineLayoutBox startBox = spanBox;
                InlineLayoutBox boxBeforeStartBox = DocumentStructureCollection.GetPreviousSiblingForDocumentElementOnSamelevel(startBox, null) as InlineLayoutBox;
                while (boxBeforeStartBox != null && !boxBeforeStartBox.IsFormattingSymbol)
                {
                    startBox = boxBeforeStartBox;
                    boxBeforeStartBox = DocumentStructureCollection.GetPreviousSiblingForDocumentElementOnSamelevel(startBox, null) as InlineLayoutBox;
                }

                DocumentPosition startPosition = new DocumentPosition(document);
                DocumentPosition tmpEndPosition = new DocumentPosition(document);
                startPosition.MoveToInline(startBox, 0);
                tmpEndPosition.MoveToInline(spanBox, spanBox.PositionsCountInBox);

                // A separate DocumentSelection reads the text, so the document's own selection
                // changes only if a link is inserted.
                DocumentSelection currentWordSelection = new DocumentSelection(document);
                currentWordSelection.AddSelectionStart(startPosition);
                currentWordSelection.AddSelectionEnd(endPosition);

                string text = currentWordSelection.GetSelectedText();

                if (System.Text.RegularExpressions.Regex.IsMatch(text, this.pagePresenter.Owner.HyperlinkPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    if (text.StartsWith(WorldWideWebPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        text = HttpProtocolPrefix + text;
                    }

                    this.InsertHyperlink(document, startPosition, endPosition, text);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(text, this.pagePresenter.Owner.EmailPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    text = SmtpProtocolPrefix + text;
                    this.InsertHyperlink(document, startPosition, endPosition, text);
                }
            }
        }

        /// <summary>
        /// Selects the matched range in the document and converts it through the command
        /// translator, the same path as other edits.
        /// </summary>
        private void InsertHyperlink(RadDocument document, DocumentPosition startPosition, DocumentPosition endPosition, string uri)
        {
            document.Selection.AddSelectionStart(startPosition);
            document.Selection.AddSelectionEnd(endPosition);
            HyperlinkInfo insertHyperlinkSettings = new HyperlinkInfo()
            {
                NavigateUri = uri
            };

            this.CaretCommandTranslator.InsertHyperlink(insertHyperlinkSettings);
        }

        /// <summary>
        /// Empty text is skipped, so callers can pass an empty split part without issuing a
        /// command.
        /// </summary>
        private void InsertText(string text)
        {
            if (text == string.Empty)
            {
                return;
            }

            this.CaretCommandTranslator.InsertText(text);
        }

        /// <summary>
        /// Runs an IME insertion and refreshes the owner's layout. When suppression is requested,
        /// history is disabled for the call and its previous IsEnabled value restored in finally,
        /// even if the command throws.
        /// </summary>
        private void ExecuteIMECommand(RadDocument document, InsertIMETextCommandContext context, bool supressCommandLogging)
        {
            bool oldValue = document.History.IsEnabled;

            try
            {
                if (supressCommandLogging)
                {
                    document.History.IsEnabled = false;
                }

                this.CaretCommandTranslator.InsertIMEText(context);
                this.pagePresenter.Owner.UpdateEditorLayout();
            }
            finally
            {
                if (supressCommandLogging)
                {
                    document.History.IsEnabled = oldValue;
                }
            }
        }

        /// <summary>
        /// Accepts "=rand()", "=rand(p)" or "=rand(p,s)", defaulting to 5 paragraphs and 3
        /// sentences. E.g. "=rand(2)" gives 2 and 3, "=rand(2,4)" gives 2 and 4; more than two
        /// arguments or a part that is not an integer returns false.
        /// </summary>
        private bool CheckTextCommand(string commandText, out int paragraphsCount, out int sentencesInParagraphCount)
        {
            paragraphsCount = 0;
            sentencesInParagraphCount = 0;

            if (commandText.StartsWith("=rand(") && commandText.EndsWith(")"))
            {
                // 6 is the length of "=rand(" and 7 adds the closing parenthesis, leaving only the
                // text between them.
                string attributesText = commandText.Substring(6, commandText.Length - 7);
                string[] attributes = attributesText.Split(',');

                // Splitting an empty string gives one empty element, so the empty case is checked
                // before the element count.
                if (attributesText.Length == 0)
                {
                    paragraphsCount = 5;
                    sentencesInParagraphCount = 3;
                    return true;
                }

                if (attributes.Length == 1)
                {
                    if (!int.TryParse(attributes[0], out paragraphsCount))
                    {
                        return false;
                    }

                    sentencesInParagraphCount = 3;
                    return true;
                }

                if (attributes.Length == 2)
                {
                    if (!int.TryParse(attributes[0], out paragraphsCount))
                    {
                        return false;
                    }

                    if (!int.TryParse(attributes[1], out sentencesInParagraphCount))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds paragraphs × sentences sentences from the fixed list, joined by a space within a
        /// paragraph and a line break between paragraphs. E.g. 2 and 3 give sentences 0-2, a line
        /// break, then 3-5.
        /// </summary>
        private string GetTextToReplace(int paragraphsNumber, int sentencesPerParagraphNumber)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string[] sentences = new string[]
            {
                "On the Insert tab, the galleries include items that are designed to coordinate with the overall look of your document.",
                "You can use these galleries to insert tables, headers, footers, lists, cover pages, and other document building blocks.",
                "When you create pictures, charts, or diagrams, they also coordinate with your current document look.",
                "You can easily change the formatting of selected text in the document text by choosing a look for the selected text from the Quick Styles gallery on the Home tab.",
                "You can also format text directly by using the other controls on the Home tab.",
                "Most controls offer a choice of using the look from the current theme or using a format that you specify directly.",
                "To change the overall look of your document, choose new Theme elements on the Page Layout tab.",
                "To change the looks available in the Quick Style gallery, use the Change Current Quick Style Set command.",
                "Both the Themes gallery and the Quick Styles gallery provide reset commands so that you can always restore the look of your document to the original contained in your current template."
            };

            // When either count is 0 the product is 0, the loop never runs and the result is
            // empty.
            for (int i = 0; i < paragraphsNumber * sentencesPerParagraphNumber; i++)
            {
                if (i > 0)
                {
                    if (i % sentencesPerParagraphNumber == 0)
                    {
                        stringBuilder.AppendLine();
                    }
                    else
                    {
                        stringBuilder.Append(" ");
                    }
                }

                // The index wraps modulo nine, so requests for more than nine sentences repeat
                // from the first.
                stringBuilder.Append(sentences[i % sentences.Length]);
            }

            return stringBuilder.ToString();
        }
    }
}
