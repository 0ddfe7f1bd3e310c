using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI.Extensibility.SpellChecking;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Used internally to integrate RadSpellChecking into RadRichTextBox
    /// </summary>
    public class SpellCheckingUIManager
    {
        readonly RadRichTextBox radRichTextBox;
        /// <summary>
        /// Set after the search has wrapped to the document start once; it is never reset, so a
        /// second wrap returns null.
        /// </summary>
        private bool passedThroughEnd;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpellCheckingUIManager"/> class.
        /// </summary>
        public SpellCheckingUIManager(RadRichTextBox radRichTextBox)
        {
            this.radRichTextBox = radRichTextBox;
            this.passedThroughEnd = false;
        }

        /// <summary>
        /// Ignores the current word.
        /// </summary>
        public void IgnoreCurrentWord()
        {
            DocumentProofingManager proofingManager = new DocumentProofingManager(this.radRichTextBox.Document, this.radRichTextBox.SpellChecker, this.radRichTextBox.IgnoredWords);
            DocumentPosition position = this.radRichTextBox.Document.Selection.Ranges.First.StartPosition;
            // Passing the same position as start and end limits the search to the word at the
            // selection start.
            WordInfo wordInfo = proofingManager.GetNextErrorWord(position, position);
            if (wordInfo != null)
            {
                this.IgnoreWord(wordInfo);
            }
        }

        /// <summary>
        /// Ignores the word
        /// </summary>
        /// <param name="wordInfo">
        /// The incorrect word.
        /// </param>
        public void IgnoreWord(WordInfo wordInfo)
        {
            Guard.ThrowExceptionIfNull(wordInfo, "wordInfo");
            wordInfo.MarkAsCorrect();
            if (radRichTextBox.ActiveEditorPresenter != null)
            {
                radRichTextBox.ActiveEditorPresenter.UpdateProofingTextDecoration();
            }
        }

        /// <summary>
        /// Ignores all instances of the specified incorrect word.
        /// </summary>
        /// <param name="word">
        /// The incorrect word.
        /// </param>
        public void IgnoreAll(string word)
        {
            // Unlike IgnoreWord, this does not refresh the proofing decorations.
            this.radRichTextBox.IgnoredWords.AddWord(word);
        }

        /// <summary>
        /// Adds the specified word to the dictionary.
        /// </summary>
        /// <param name="word">The word which should be added.</param>
        public void AddToDictionary(string word)
        {
            this.radRichTextBox.SpellChecker.AddWord(word);
        }

        /// <summary>
        /// Gets the suggestions for the specified word.
        /// </summary>
        /// <param name="word">
        /// The word which suggestion is requested.
        /// </param>
        /// <returns>
        /// Collection containing all suggestions.
        /// </returns>
        public ICollection<string> GetSuggestions(string word)
        {
            return this.radRichTextBox.SpellChecker.GetSuggestions(word);
        }

        /// <summary>
        /// Changes the current word with the specified suggestion.
        /// </summary>
        /// <param name="suggestion">
        /// The suggestion for the incorrect word.
        /// </param>
        public void ChangeWord(string suggestion)
        {
            Span newSpan = null;
            // The replacement copies the formatting of the first selected span, or the current
            // span style when no span is selected.
            InlineLayoutBox spanLayoutBox = this.radRichTextBox.Document.Selection.GetSelectedBoxes().FirstOrDefault(s => s.AssociatedDocumentElement is Span);
            if (spanLayoutBox != null)
            {
                newSpan = new Span((Span)spanLayoutBox.AssociatedDocumentElement);
            }
            else
            {
                newSpan = new Span(radRichTextBox.CurrentSpanStyle);
            }

            newSpan.Text = suggestion;
            this.radRichTextBox.InsertInline(newSpan);
        }

        /// <summary>
        /// Moves to the next error.
        /// </summary>        
        public WordInfo MoveToNextError()
        {
            DocumentProofingManager proofingManager = new DocumentProofingManager(this.radRichTextBox.Document, this.radRichTextBox.SpellChecker, this.radRichTextBox.IgnoredWords);
            DocumentPosition position = new DocumentPosition(this.radRichTextBox.Document.CaretPosition);
            // The search starts at the beginning of the caret's sentence, so an error earlier in
            // that sentence is found again.
            PositionSentenceWalker.MoveToSentenceBegin(position);
            WordInfo wordInfo = proofingManager.GetNextErrorWord(position);
            if (wordInfo == null)
            {
                if (this.passedThroughEnd)
                {
                    return null;
                }

                position.MoveToFirstPositionInDocument();
                this.passedThroughEnd = true;
                wordInfo = proofingManager.GetNextErrorWord(position);
            }

            if (wordInfo != null)
            {
                // Selecting the found word lets ChangeWord and IgnoreCurrentWord act on it.
                wordInfo.WordPosition.SetSelection(this.radRichTextBox.Document);
            }
            return wordInfo;
        }

        /// <summary>
        /// Creates the spell checking context document.
        /// </summary>
        /// <param name="incorrectWordRange">The incorrect word range.</param>
        /// <returns>The spell checking context document</returns>
        public RadDocument CreateSpellCheckingContextDocument(TextRange incorrectWordRange)
        {
            return SpellCheckingContextDocumentFactory.Create(this.radRichTextBox.Document, incorrectWordRange);
        }

        /// <summary>
        /// Shows the edit custom dictionary dialog.
        /// </summary>
        public void ShowEditCustomDictionaryDialog()
        {
            this.radRichTextBox.ShowEditCustomDictionaryDialog();
        }

        /// <summary>
        /// Returns whether there is a current custom dictionary.
        /// </summary>
        public bool HasCustomDictionary()
        {
            return this.radRichTextBox.SpellChecker.GetCustomDictionary() != null;
        }

        /// <summary>
        /// Replaces all instances of the specified word with the specified suggestion.
        /// </summary>
        /// <param name="incorrectWord">The incorrect word.</param>
        /// <param name="suggestion">The suggestion.</param>
        public void ChangeAll(string incorrectWord, string suggestion)
        {
            List<TextRange> rangesTrackingDocumentChanges = this.FindIncorrectWordRanges(incorrectWord);
            this.ReplaceIncorrectWordRanges(suggestion, rangesTrackingDocumentChanges);
        }

        private List<TextRange> FindIncorrectWordRanges(string incorrectWord)
        {
            string cleanedUpSearchString = Regex.Escape(TelerikHelper.CleanUpNewLines(incorrectWord));
            // The word is escaped and wrapped in word boundaries, so only whole-word matches are
            // replaced.
            string regexPattern = string.Format(@"\b{0}\b", cleanedUpSearchString);

            DocumentTextSearch searchEngine = new DocumentTextSearch(this.radRichTextBox.Document);
            List<TextRange> searchResults = new List<TextRange>();
            foreach (TextRange seachResult in searchEngine.FindAll(regexPattern))
            {
                // Positions are created with tracking turned on, so ranges found later stay valid
                // after earlier replacements change the document length.
                TextRange range = new TextRange(new DocumentPosition(seachResult.StartPosition, true), new DocumentPosition(seachResult.EndPosition, true));
                searchResults.Add(range);
            }

            return searchResults;
        }

        private void ReplaceIncorrectWordRanges(string suggestion, List<TextRange> rangesTrackingDocumentChanges)
        {
            // All replacements are grouped into a single undo step.
            this.radRichTextBox.BeginUndoGroup();
            this.radRichTextBox.Document.Selection.Clear();

            foreach (TextRange range in rangesTrackingDocumentChanges)
            {
                DocumentSelection selection = new DocumentSelection(this.radRichTextBox.Document);
                selection.SetSelectionStart(range.StartPosition);
                selection.AddSelectionEnd(range.EndPosition);

                // Ranges already marked correct by the spell checker are skipped.
                bool cannotChangeRange = selection.GetSelectedBoxes<SpanLayoutBox>().Where(spanBox => spanBox.SpellCheckResult == true).Any();
                if (!cannotChangeRange)
                {
                    range.SetSelection(this.radRichTextBox.Document);
                    this.ChangeWord(suggestion);
                    // Tracked positions are disposed after use so they stop following document
                    // changes.
                    range.StartPosition.Dispose();
                    range.EndPosition.Dispose();
                }
            }

            this.radRichTextBox.EndUndoGroup(
                LocalizationManager.GetString("Documents_SpellCheckingDialog_ChangeAllUndoGroup_DisplayText"));
        }
    }
}
