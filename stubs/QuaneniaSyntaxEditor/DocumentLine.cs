// Stands in for the lines of a document of the syntax editor library that 010 uses (not to be had here): each
// line's text (without its terminator), where it starts, its indent and the colour it is marked with.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
    public class DocumentLine
    {
        internal DocumentLine(int index, int startOffset, string text, int terminatorLength)
        {
            this.Index = index;
            this.StartOffset = startOffset;
            this.Text = text;
            this.TerminatorLength = terminatorLength;
        }

        public int Index { get; }

        public int StartOffset { get; }

        public string Text { get; }

        public int EndOffset
        {
            get { return this.StartOffset + this.Text.Length; }
        }

        internal int TerminatorLength { get; }

        /// <summary>
        /// Columns of white space the line starts with (a tab counts four).
        /// </summary>
        public int IndentAmount
        {
            get
            {
                int amount = 0;
                foreach (char c in this.Text)
                {
                    if (c == ' ')
                    {
                        amount++;
                    }
                    else if (c == '\t')
                    {
                        amount += 4;
                    }
                    else
                    {
                        break;
                    }
                }

                return amount;
            }
        }

        public Color BackColor { get; set; }
    }

    public class DocumentLineCollection
    {
        private readonly List<DocumentLine> lines = new List<DocumentLine>();

        internal DocumentLineCollection(string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    int end = (i > start && text[i - 1] == '\r') ? i - 1 : i;
                    this.lines.Add(new DocumentLine(this.lines.Count, start, text.Substring(start, end - start), i + 1 - end));
                    start = i + 1;
                }
            }

            this.lines.Add(new DocumentLine(this.lines.Count, start, text.Substring(start), 0));
        }

        public int Count
        {
            get { return this.lines.Count; }
        }

        public DocumentLine this[int index]
        {
            get { return this.lines[index]; }
        }

        /// <summary>
        /// The index of the line that holds the offset (an offset on a line's terminator belongs to that line).
        /// </summary>
        public int IndexOf(int offset)
        {
            int low = 0;
            int high = this.lines.Count - 1;
            while (low < high)
            {
                int middle = (low + high + 1) / 2;
                if (this.lines[middle].StartOffset <= offset)
                {
                    low = middle;
                }
                else
                {
                    high = middle - 1;
                }
            }

            return low;
        }
    }
}
