using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.TextSearch
{
    /// <summary>
    /// The span boxes between two positions, read as words: letters and digits, with apostrophes kept inside a word;
    /// any other character, a box that is not a span's (an annotation marker, an image...) and the end of the range
    /// end a word.
    /// </summary>
    internal class DocumentTextMap
    {
        private readonly RadDocument document;
        private readonly Predicate<SpanLayoutBox> filter;
        private readonly List<SpanLayoutBox> boxes = new List<SpanLayoutBox>();

        public DocumentTextMap(RadDocument document, Predicate<SpanLayoutBox> filter)
        {
            this.document = document;
            this.filter = filter;
        }

        /// <summary>
        /// Whether an inline ends the word before it: every annotation marker does.
        /// </summary>
        /// <summary>
        /// The mapped boxes, a null for each box that is not a span's.
        /// </summary>
        public IList<SpanLayoutBox> Boxes
        {
            get
            {
                return this.boxes;
            }
        }

        public static bool IsWordSplitterAnnotation(Inline inline)
        {
            return inline is AnnotationMarkerBase;
        }

        public static void MoveToFirstBoxInWord(DocumentPosition position)
        {
            SpanLayoutBox box = position.GetCurrentInlineBox() as SpanLayoutBox;
            DocumentPosition previous = new DocumentPosition(position);
            while (box != null && StartsInWord(box) && previous.MoveToPreviousInline())
            {
                SpanLayoutBox previousBox = previous.GetCurrentInlineBox() as SpanLayoutBox;
                if (previousBox == null || previousBox == box || !EndsInWord(previousBox))
                {
                    break;
                }

                box = previousBox;
                position.MoveToInline(box, 0);
            }

            previous.Dispose();
        }

        public static void MoveToLastBoxInWord(DocumentPosition position)
        {
            SpanLayoutBox box = position.GetCurrentInlineBox() as SpanLayoutBox;
            DocumentPosition next = new DocumentPosition(position);
            while (box != null && EndsInWord(box) && next.MoveToNextInline())
            {
                SpanLayoutBox nextBox = next.GetCurrentInlineBox() as SpanLayoutBox;
                if (nextBox == null || nextBox == box || !StartsInWord(nextBox))
                {
                    break;
                }

                box = nextBox;
                position.MoveToInline(box, 0);
            }

            next.Dispose();
        }

        /// <summary>
        /// Maps the boxes from <paramref name="fromPosition"/> to <paramref name="toPosition"/> (to the document's end
        /// when it is null); a null entry stands for a box that splits words.
        /// </summary>
        public void InitMap(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            this.boxes.Clear();
            DocumentPosition position = new DocumentPosition(fromPosition);
            InlineLayoutBox lastBox = null;
            do
            {
                InlineLayoutBox box = position.GetCurrentInlineBox();
                if (box != null && box != lastBox)
                {
                    lastBox = box;
                    this.boxes.Add(box as SpanLayoutBox);
                }
            }
            while ((toPosition == null || position < toPosition) && position.MoveToNextInline());

            position.Dispose();
        }

        /// <summary>
        /// The mapped words; all-capital words and words with digits only if asked for; with
        /// <paramref name="skipFilteredBoxes"/>, a word with a box the filter leaves out is not given.
        /// </summary>
        public IEnumerable<WordInfo> GetListOfWords(bool skipFilteredBoxes, bool includeUppercaseWords, bool includeWordsWithNumbers)
        {
            StringBuilder word = new StringBuilder();
            SpanLayoutBox startBox = null;
            int startIndex = 0;
            bool isFiltered = false;
            SpanLayoutBox lastBox = null;

            foreach (SpanLayoutBox box in this.boxes.Concat(new SpanLayoutBox[] { null }))
            {
                string text = box == null ? string.Empty : box.Text;
                for (int i = 0; i <= text.Length; i++)
                {
                    bool isWordChar = i < text.Length && IsWordChar(text, i);
                    if (isWordChar)
                    {
                        if (word.Length == 0)
                        {
                            startBox = box;
                            startIndex = i;
                            isFiltered = false;
                        }

                        word.Append(text[i]);
                        isFiltered |= !this.filter(box);
                        lastBox = box;
                    }
                    else if (word.Length > 0 && (i < text.Length || box == null))
                    {
                        WordInfo info = this.CreateWord(word.ToString(), startBox, startIndex, box ?? lastBox, box == null ? lastBox.Text.Length : i);
                        word.Clear();
                        if ((!skipFilteredBoxes || !isFiltered) && IsIncluded(info.Word, includeUppercaseWords, includeWordsWithNumbers))
                        {
                            yield return info;
                        }
                    }
                }
            }
        }

        private static bool IsIncluded(string word, bool includeUppercaseWords, bool includeWordsWithNumbers)
        {
            if (!includeWordsWithNumbers && word.Any(char.IsDigit))
            {
                return false;
            }

            return includeUppercaseWords || word.Length < 2 || !word.Where(char.IsLetter).All(char.IsUpper);
        }

        private static bool IsWordChar(string text, int index)
        {
            char c = text[index];
            return char.IsLetterOrDigit(c) || (PunctuationSymbols.Apostrophes.Contains(c) && index > 0 && index < text.Length - 1 && char.IsLetterOrDigit(text[index - 1]) && char.IsLetterOrDigit(text[index + 1]));
        }

        private static bool StartsInWord(SpanLayoutBox box)
        {
            return box.Text.Length > 0 && IsWordChar(box.Text, 0);
        }

        private static bool EndsInWord(SpanLayoutBox box)
        {
            return box.Text.Length > 0 && IsWordChar(box.Text, box.Text.Length - 1);
        }

        internal DocumentPosition CreatePosition(SpanLayoutBox box, int index)
        {
            DocumentPosition position = new DocumentPosition(this.document);
            position.MoveToInline(box, index);
            return position;
        }

        private WordInfo CreateWord(string word, SpanLayoutBox startBox, int startIndex, SpanLayoutBox endBox, int endIndex)
        {
            return new WordInfo(word, new TextRange(this.CreatePosition(startBox, startIndex), this.CreatePosition(endBox, endIndex)));
        }
    }
}
