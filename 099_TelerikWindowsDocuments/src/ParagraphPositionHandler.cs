/*
 * Navigates a paragraph layout box word by word, wrapping each child in a WordPositionHandler.
 * Moving next starts after the last box of the current word, and moving previous starts before its
 * first box, so a word spread over several boxes is stepped over in one move. Both finders build a
 * WordPositionHandler through GetChildPositionHandler and read its ChildPosition. The CanMove
 * properties repeat the search of the matching move.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class ParagraphPositionHandler : ContainerPositionHandler
    {
        public ParagraphPositionHandler(LayoutBox box)
            : base(box)
        {
        }

        public override bool CanMoveToNext
        {
            get
            {
                // A null child means no word has been chosen; without this check the finders below
                // would choose one as a side effect of GetChildPositionHandler.
                if (this.childPosition == null)
                {
                    return false;
                }

                // Looks past the last box of the current word, so a next word exists only beyond
                // the whole current word.
                LayoutBox backWord = this.FindLastBoxForWord();              

                return DocumentPosition.GetNextValidPosition(
                    DocumentStructure.DocumentStructureCollection.GetNextSibling(backWord)) != null;
            }
        }

        public override bool CanMoveToPrevious
        {
            get
            {
                if (this.childPosition == null)
                {
                    return false;
                }

                LayoutBox firstBox = this.FindFirstBoxForWord();

                return DocumentPosition.GetPreviousValidPosition(
                    DocumentStructure.DocumentStructureCollection.GetPreviousSibling(firstBox)) != null;
            }
        }

        private InlineLayoutBox FindFirstBoxForWord()
        {
            // The cast relies on this class's GetChildPositionHandler override, whose non-null
            // results are all WordPositionHandler instances.
            WordPositionHandler wordHandler = (WordPositionHandler)this.GetChildPositionHandler(true);

            InlineLayoutBox firstBox = null;

            if (wordHandler != null)
            {
                firstBox = wordHandler.ChildPosition;
            }

            return firstBox;
        }

        private InlineLayoutBox FindLastBoxForWord()
        {
            WordPositionHandler wordHandler = (WordPositionHandler)this.GetChildPositionHandler(false);

            InlineLayoutBox firstBox = null;

            if (wordHandler != null)
            {
                firstBox = wordHandler.ChildPosition;
            }

            return firstBox;
        }

        public override void MoveToNext()
        {
            LayoutBox backWord = this.FindLastBoxForWord();
                
            this.childPosition = DocumentPosition.GetNextValidPosition(
                DocumentStructure.DocumentStructureCollection.GetNextSibling(backWord));
        }

        public override void MoveToPrevious()
        {
            LayoutBox firstBox = this.FindFirstBoxForWord();
                
            // Starts before the current word's first box, so the result is a valid position ahead
            // of the whole word.
            this.childPosition = DocumentPosition.GetPreviousValidPosition(
                DocumentStructure.DocumentStructureCollection.GetPreviousSibling(firstBox));
        }

        public override void MoveToFirst()
        {
            this.childPosition = DocumentStructure.DocumentStructureCollection.GetFirstChild(this.Box);
            this.childPosition = DocumentPosition.GetNextValidPosition(this.childPosition);
        }

        public override void MoveToLast()
        {
            this.childPosition = DocumentStructure.DocumentStructureCollection.GetLastChild(this.Box);
            this.childPosition = DocumentPosition.GetPreviousValidPosition(this.childPosition);
            // Snaps the last valid child back to the first box of its word, so childPosition marks
            // the start of the last word.
            this.childPosition = this.FindFirstBoxForWord();
        }

        public override PositionHandler GetChildPositionHandler(bool first)
        {
            if (this.childPosition != null)
            {
                // The word handler is moved to its first or its last box, as first selects.
                WordPositionHandler result = new WordPositionHandler(this.childPosition);
                if (result != null)
                {
                    if (first)
                    {
                        result.MoveToFirst();
                    }
                    else
                    {
                        result.MoveToLast();
                    }
                }

                return result;
            }
            else
            {
                // With no child yet, MoveToFirst or MoveToLast picks one; only the last case moves
                // the new word handler to its last box.
                if (first)
                {
                    this.MoveToFirst();
                    if (this.childPosition != null)
                    {
                        return new WordPositionHandler(this.childPosition);
                    }
                }
                else
                {
                    this.MoveToLast();
                    if (this.childPosition != null)
                    {
                        WordPositionHandler result = new WordPositionHandler(this.childPosition);
                        result.MoveToLast();
                        return result;
                    }
                }
            }

            return null;
        }
    } 
}
