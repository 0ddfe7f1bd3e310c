using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Steps through the inline boxes of one word. A word starts at a box that starts one (a formatting symbol, a span
    /// after no span or after a symbol, any other inline box) and runs over the span boxes after it up to the next
    /// word start. The handler's box is the word's first box, so the paragraph handler above it points at that box.
    /// </summary>
    public class WordPositionHandler : ContainerPositionHandler
    {
        public WordPositionHandler(LayoutBox inlineBox)
            : base(WordPositionHandler.GetFirstBoxOfWord((InlineLayoutBox)inlineBox), inlineBox)
        {
        }

        private WordPositionHandler(WordPositionHandler toCopy)
            : base(toCopy.Box, toCopy.childPosition)
        {
        }

        public InlineLayoutBox ChildPosition
        {
            get { return (InlineLayoutBox)this.childPosition; }
        }

        public override bool CanMoveToNext
        {
            get
            {
                return this.childPosition != null && this.childPosition != this.GetLastBoxOfWord();
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                return this.childPosition != null && this.childPosition != this.Box;
            }
        }

        public override PositionHandler Clone()
        {
            return new WordPositionHandler(this);
        }

        public override void MoveToNext()
        {
            this.childPosition = WordPositionHandler.GetNextBoxInWord((InlineLayoutBox)this.childPosition);
        }

        public override void MoveToPrevious()
        {
            LayoutBox previous = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(this.childPosition, null);
            this.childPosition = previous is InlineLayoutBox ? previous : this.Box;
        }

        public override void MoveToFirst()
        {
            this.childPosition = this.Box;
        }

        public override void MoveToLast()
        {
            this.childPosition = this.GetLastBoxOfWord();
        }

        /// <summary>
        /// Moves to the last box of the word that is not a formatting symbol (the word's first box when all are).
        /// </summary>
        public void MoveToLastNonFormatting()
        {
            this.MoveToLast();
            while (this.childPosition != this.Box && this.childPosition.IsFormattingSymbol)
            {
                this.MoveToPrevious();
            }
        }

        private InlineLayoutBox GetLastBoxOfWord()
        {
            InlineLayoutBox last = (InlineLayoutBox)this.Box;
            InlineLayoutBox next = WordPositionHandler.GetNextBoxInWord(last);
            while (next != null)
            {
                last = next;
                next = WordPositionHandler.GetNextBoxInWord(last);
            }

            return last;
        }

        private static InlineLayoutBox GetNextBoxInWord(InlineLayoutBox box)
        {
            SpanLayoutBox next = DocumentStructureCollection.GetNextSiblingForDocumentElement(box, null) as SpanLayoutBox;
            if (next == null || !next.IsValidPosition || WordPositionHandler.IsWordStart(next))
            {
                return null;
            }

            return next;
        }

        private static InlineLayoutBox GetFirstBoxOfWord(InlineLayoutBox box)
        {
            while (box != null && !WordPositionHandler.IsWordStart(box))
            {
                InlineLayoutBox previous = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(box, null) as InlineLayoutBox;
                if (previous == null || !previous.IsValidPosition)
                {
                    break;
                }

                box = previous;
            }

            return box;
        }

        private static bool IsWordStart(InlineLayoutBox box)
        {
            SpanLayoutBox spanBox = box as SpanLayoutBox;
            return spanBox == null || spanBox.IsWordStart();
        }
    }
}
