namespace Telerik.Windows.Documents.Proofing
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.TextSearch;

    /// <summary>
    /// Provides methods to control errors in the document.
    /// </summary>
    public class DocumentProofingManager
    {
        private readonly RadDocument document;
        private readonly ISpellChecker spellChecker;
        private readonly IIgnoredWordDictionary ignoredWords;

        private List<WordInfo> incorrectWords;

        /// <summary>
        /// Gets or sets the maximum incorrect words number to check.
        /// </summary>
        /// <value>The maximum incorrect words number.</value>
        public int MaximumIncorrectWordsNumber { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentProofingManager"/> class.
        /// </summary>
        public DocumentProofingManager(RadDocument document, ISpellChecker spellChecker, IIgnoredWordDictionary ignoredWords)
        {
            MaximumIncorrectWordsNumber = -1;
            this.document = document;
            this.spellChecker = spellChecker;
            this.ignoredWords = ignoredWords;
        }

        /// <summary>
        /// Gets the list of <see cref="WordInfo"/>s of the incorrect words in the document.
        /// </summary>
        /// <returns>WordInfo list.</returns>
        public IList<WordInfo> GetIncorrectWordList()
        {
            // The list is null before the first update and after GetNextErrorWord. Otherwise, this
            // returns the cached result without rescanning.
            if (this.incorrectWords == null)
            {
                this.UpdateIncorrectWordsList();
            }

            return this.incorrectWords;
        }

        /// <summary>
        /// Updates the list of <see cref="WordInfo"/>s of the incorrect words in the document.
        /// </summary>
        public void UpdateIncorrectWordsList()
        {
            // Null bounds are widened to the first and last positions of the whole document.
            this.UpdateIncorrectWordsList(null, null);
        }

        /// <summary>
        /// Updates the list of <see cref="WordInfo"/>s of the incorrect words in the document.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.DocumentProofingManager.UpdateErrorListDocumentPositionDocumentPosition(@fromPosition,@toPosition)</page>
        /// <param name="fromPosition">The start position.</param>
        /// <param name="toPosition">The end position.</param>
        public void UpdateIncorrectWordsList(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            // The shared list is cleared first, so each update replaces earlier results instead of
            // adding to them.
            this.InitUpdate();

            if (fromPosition == null)
            {
                fromPosition = new DocumentPosition(this.document);
            }

            if (toPosition == null)
            {
                toPosition = new DocumentPosition(this.document);
                toPosition.MoveToLastPositionInDocument();
            }

            // The ranges are produced lazily. Splitting and checking interleave, so spans in
            // ignored ranges are marked only as the enumeration reaches them.
            IEnumerable<System.Tuple<DocumentPosition, DocumentPosition>> ranges = this.SplitRangeToUpdate(fromPosition, toPosition);

            foreach (System.Tuple<DocumentPosition, DocumentPosition> tuple in ranges)
            {
                this.UpdateIncorrectWordsListForRange(tuple.Item1, tuple.Item2);
            }
        }

        private void UpdateIncorrectWordsListForRange(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            // Only boxes with no cached result are mapped. Spans marked true in ignored ranges are
            // therefore skipped.
            DocumentTextMap map = new DocumentTextMap(this.document, (item) => !item.SpellCheckResult.HasValue);
            map.InitMap(fromPosition, toPosition);

            foreach (WordInfo wordInfo in map.GetListOfWords(true, this.spellChecker.Settings.SpellCheckUppercaseWords,
                this.spellChecker.Settings.SpellCheckWordsWithNumbers))
            {
                // The cap counts across all ranges because the list is shared. A negative value
                // means no limit, and 0 yields no words at all.
                if (this.MaximumIncorrectWordsNumber >= 0 && this.incorrectWords.Count >= this.MaximumIncorrectWordsNumber)
                {
                    break;
                }

                if (!this.CheckWordIsCorrect(wordInfo.Word))
                {
                    this.incorrectWords.Add(wordInfo);
                    wordInfo.MarkAsIncorrect();
                }
            }
        }

        /// <summary>
        /// This splits the span into runs of text outside hyperlink and mark ranges. It moves a
        /// copy of fromPosition, so the caller's position is left where it was.
        /// </summary>
        private IEnumerable<System.Tuple<DocumentPosition, DocumentPosition>> SplitRangeToUpdate(
            DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            fromPosition = new DocumentPosition(fromPosition);
            DocumentPosition firstRangePosition = null; // start of the first uninterrupted range
            DocumentPosition currentRangePosition = new DocumentPosition(fromPosition);
            bool updateIgnoredWordInformationNeeded = true;
            bool checkIgnoredWordIntersection = false;
            bool hasNextInline = true;

            while (fromPosition <= toPosition && hasNextInline)
            {
                Inline currentInline = fromPosition.GetCurrentInline();

                // Ignored-range membership can only change at a word-splitting annotation. Each
                // one closes the open run and forces a fresh membership check.
                if (DocumentTextMap.IsWordSplitterAnnotation(currentInline))
                {
                    if (firstRangePosition != null)
                    {
                        // The run ends at the previous inline. The position is copied because
                        // currentRangePosition keeps moving.
                        yield return new System.Tuple<DocumentPosition, DocumentPosition>(firstRangePosition, new DocumentPosition(currentRangePosition));
                        firstRangePosition = null;
                    }

                    updateIgnoredWordInformationNeeded = true;
                }
                else
                {
                    if (updateIgnoredWordInformationNeeded)
                    {
                        // Membership is computed once per stretch between annotations, not once
                        // per inline.
                        checkIgnoredWordIntersection = IsPositionInIgnoredRange(fromPosition);
                        updateIgnoredWordInformationNeeded = false;
                    }

                    if (checkIgnoredWordIntersection)
                    {
                        if (firstRangePosition != null)
                        {
                            yield return new System.Tuple<DocumentPosition, DocumentPosition>(firstRangePosition, new DocumentPosition(currentRangePosition));
                            firstRangePosition = null;
                        }

                        if (currentInline is Span)
                        {
                            foreach (SpanLayoutBox box in currentInline.GetAssociatedLayoutBoxes())
                            {
                                // Marking these boxes correct keeps the map filter from picking
                                // them up later.
                                box.SpellCheckResult = true;
                            }
                        }
                    }
                    else if (firstRangePosition == null)
                    {
                        firstRangePosition = new DocumentPosition(fromPosition);
                    }
                }

                // currentRangePosition trails fromPosition by one inline and serves as the end of
                // a run closed at the next step.
                currentRangePosition.MoveToPosition(fromPosition);
                hasNextInline = fromPosition.MoveToNextInline();
            }

            if (firstRangePosition != null)
            {
                // The final open run is closed at the requested end, not at the last inline
                // reached.
                yield return new System.Tuple<DocumentPosition, DocumentPosition>(firstRangePosition, toPosition);
            }
        }

        private bool IsPositionInIgnoredRange(DocumentPosition fromPosition)
        {
            // The document is taken from the position's layout box, not from this.document.
            RadDocument document = fromPosition.DocumentBox.AssociatedDocument;
            Inline inline = fromPosition.GetCurrentInline();

            if (document.IsInAnnotationRange<HyperlinkRangeStart>(inline, true))
            {
                return true;
            }

            if (document.IsInAnnotationRange<Model.Notes.MarkRangeStartBase>(inline, true))
            {
                return true;
            }

            return false;
        }

        private void InitUpdate()
        {
            // Both update paths need the checker's settings, so a null checker fails here with a
            // clear message.
            if (this.spellChecker == null)
            {
                throw new System.InvalidOperationException("spellChecker should be assigned before calling UpdateIncorrectWordsList.");
            }

            if (this.incorrectWords == null)
            {
                this.incorrectWords = new List<WordInfo>();
            }
            else
            {
                this.incorrectWords.Clear();
            }
        }

        /// <summary>
        /// Gets the text range of the next incorrect word.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.DocumentProofingManager.GetNextErrorDocumentPosition(@fromPosition)</page>
        /// <param name="fromPosition">The start position.</param>
        /// <returns>The error information.</returns>
        public TextRange GetNextError(DocumentPosition fromPosition)
        {
            return this.GetNextError(fromPosition, null);
        }

        /// <summary>
        /// Gets the text range of the next incorrect word within the defined range.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.DocumentProofingManager.GetNextErrorDocumentPositionDocumentPosition(@fromPosition,@toPosition)</page>
        /// <param name="fromPosition">The start position.</param>
        /// <param name="toPosition">The end position.</param>
        /// <returns>The error information.</returns>
        public TextRange GetNextError(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            WordInfo nextErrorWord = this.GetNextErrorWord(fromPosition, toPosition);
            if (nextErrorWord == null)
            {
                return null;
            }

            return nextErrorWord.WordPosition;
        }

        /// <summary>
        /// Gets the next error word information.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.DocumentProofingManager.GetNextErrorWordDocumentPosition(@fromPosition)</page>
        /// <param name="fromPosition">The start position.</param>
        /// <returns>The error word information.</returns>
        public WordInfo GetNextErrorWord(DocumentPosition fromPosition)
        {
            return this.GetNextErrorWord(fromPosition, null);
        }

        /// <summary>
        /// Gets the next error word information.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.DocumentProofingManager.GetNextErrorWordDocumentPositionDocumentPosition(@fromPosition,@toPosition)</page>
        /// <param name="fromPosition">The start position.</param>
        /// <param name="toPosition">The end position.</param>
        /// <returns>The error word information.</returns>
        public WordInfo GetNextErrorWord(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            // This also clears the shared incorrect-word list, so a list returned earlier is
            // emptied; the list is then dropped, so that GetIncorrectWordList scans again.
            this.InitUpdate();
            this.incorrectWords = null;

            // Words never checked and words previously found incorrect are rescanned. Those cached
            // as correct are skipped.
            DocumentTextMap map = new DocumentTextMap(this.document, (item) => !item.SpellCheckResult.HasValue || (!item.SpellCheckResult.Value && item.SpellCheckResult.HasValue));
            // The position is copied so the caller's is not moved. Moving it back to the word
            // start includes a word that starts before it.
            fromPosition = new DocumentPosition(fromPosition);
            fromPosition.MoveToCurrentWordStart();
            map.InitMap(fromPosition, toPosition);
            foreach (WordInfo wordInfo in map.GetListOfWords(true, this.spellChecker.Settings.SpellCheckUppercaseWords,
                this.spellChecker.Settings.SpellCheckWordsWithNumbers))
            {
                if (!this.CheckWordIsCorrect(wordInfo.Word))
                {
                    wordInfo.MarkAsIncorrect();
                    return wordInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks if a word is correct.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns>true if the word is correct.</returns>
        protected virtual bool CheckWordIsCorrect(string word)
        {
            // A word in the ignored-word dictionary counts as correct before the spell checker is
            // asked.
            if (this.ignoredWords != null)
            {
                if (this.ignoredWords.ContainsWord(word))
                {
                    return true;
                }
            }

            return this.spellChecker.CheckWordIsCorrect(word);
        }
    }
}
