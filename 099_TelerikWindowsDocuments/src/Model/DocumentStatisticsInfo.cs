namespace Telerik.Windows.Documents.Model
{
    using System.Linq;

    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Lists;

    /// <summary>
    /// Represents statistics about the document - characters, lines, paragraphs, pages, etc.
    /// </summary>
    public class DocumentStatisticsInfo
    {
        /// <summary>
        /// Gets or sets the number of pages in the document.
        /// </summary>
        public int PagesCount { get; set; }

        /// <summary>
        /// Gets or sets the number of sections in the document.
        /// </summary>
        public int SectionsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of words in the document.
        /// </summary>
        public int WordsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of characters (excluding spaces) in the document.
        /// </summary>
        public int CharactersCount { get; set; }

        /// <summary>
        /// Gets or sets the number of spaces in the document
        /// </summary>
        public int SpacesCount { get; set; }

        /// <summary>
        /// Gets or sets the number of paragraphs in the document.
        /// </summary>
        public int ParagraphsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of lines in the document.
        /// </summary>
        public int LinesCount { get; set; }

        public DocumentStatisticsInfo()
        {
        }

        /// <summary>
        /// Counts need an up-to-date layout: pages are the document layout box's direct children,
        /// and lines come from the span line infos.
        /// </summary>
        internal DocumentStatisticsInfo(RadDocument document)
        {
            this.PagesCount = Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.GetChildrenCount(document.DocumentLayoutBox);
            this.SectionsCount = document.Sections.Count;

            // Shared across the recursion so that a new line is counted only when the line info
            // changes from one span to the next.
            ParagraphLineInfo lineInfo = null;
            this.AddStatisticsInfo(document.DocumentLayoutBox, ref lineInfo);

            // The final paragraph of a document always has a line; if it is empty, that line is
            // not counted.
            Paragraph lastParagraph = document.Sections.Last.Blocks.Last as Paragraph;
            if (lastParagraph != null && lastParagraph.IsEmpty)
            {
                this.LinesCount--;
            }
        }

        private void AddStatisticsInfo(LayoutBox layoutBox, ref ParagraphLineInfo lineInfo)
        {
            SpanLayoutBox span = layoutBox as SpanLayoutBox;

            if (span != null)
            {
                if (span.LineInfo != lineInfo)
                {
                    this.LinesCount++;
                    lineInfo = span.LineInfo;
                }

                if (span.IsFormattingSymbol)
                {
                    if (((FormattingSymbolLayoutBox)span).FormattingSymbol == FormattingSymbols.Enter)
                    {
                        ParagraphLayoutBox paragraphBox = span.Parent as ParagraphLayoutBox;
                        Paragraph paragraph = paragraphBox.AssociatedParagraph;
                        // Empty paragraphs add no paragraph or list-bullet statistics, though
                        // their lines are still counted.
                        if (!paragraph.IsEmpty)
                        {
                            this.ParagraphsCount++;

                            if (paragraph.IsInList)
                            {
                                this.AddListItemStatistics(paragraph);
                            }
                        }
                    }
                    else
                    {
                        // Every formatting symbol except Enter counts as one space.
                        this.SpacesCount++;
                    }
                }
                else
                {
                    if (span.IsWordStart())
                    {
                        this.WordsCount++;
                    }

                    this.CharactersCount += span.Text.Length;
                }
            }
            else
            {
                foreach (var childBox in layoutBox.ChildLayoutBoxes)
                {
                    this.AddStatisticsInfo(childBox, ref lineInfo);
                }
            }
        }

        private void AddListItemStatistics(Paragraph paragraph)
        {
            // List numbering such as "1. " counts as text: for "1. " that is 2 characters, 1 space
            // and, from the split on whitespace, 2 words including the trailing empty piece.
            var text = ListItemStringFormatter.GetListItemString(paragraph, false);
            int charactersCount = CountNonWhiteSpaceCharacters(text);
            this.CharactersCount += charactersCount;
            this.SpacesCount += text.Length - charactersCount;

            int wordsCount = text.Split((char[])null).Length;
            this.WordsCount += wordsCount;
        }

        private static int CountNonWhiteSpaceCharacters(string value)
        {
            int counter = 0;

            for (int i = 0; i < value.Length; i++)
            {
                if (!char.IsWhiteSpace(value[i]))
                {
                    counter++;
                }
            }

            return counter;
        }

        public override string ToString()
        {
            return string.Format(
                @"Pages:   {0}
Sections:   {1}
Words:   {2}
Characters (no spaces):   {3}
Characters (with spaces):   {4}
Paragraphs:   {5}
Lines:   {6}", 
                this.PagesCount, 
                this.SectionsCount, 
                this.WordsCount, 
                this.CharactersCount, 
                this.CharactersCount + this.SpacesCount, 
                this.ParagraphsCount, 
                this.LinesCount);
        }
    }
}
