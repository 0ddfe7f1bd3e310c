using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Lists
{
    /// <summary>
    /// A change of the numbering at the caret's paragraph; the paragraphs it moved between lists (with the lists
    /// they were in) and the list it made are kept for the undo.
    /// </summary>
    internal class ListNumberingCommandContext : DocumentCommandContextBase
    {
        public ListNumberingCommandContext(RadDocument document)
            : base(document)
        {
            this.OldListIds = new List<KeyValuePair<Paragraph, int>>();
        }

        /// <summary>
        /// The caret's paragraph when the command ran.
        /// </summary>
        public Paragraph Paragraph { get; set; }

        public List<KeyValuePair<Paragraph, int>> OldListIds { get; private set; }

        /// <summary>
        /// The list the restart made (null when it made none).
        /// </summary>
        public DocumentList CreatedList { get; set; }
    }

    /// <summary>
    /// How many numbers the list skips after the caret's paragraph.
    /// </summary>
    internal class SetListNumberingCommandContext : ListNumberingCommandContext
    {
        public SetListNumberingCommandContext(RadDocument document, int numbersToSkip)
            : base(document)
        {
            this.NumbersToSkip = numbersToSkip;
        }

        public int NumbersToSkip { get; private set; }

        public int OldNumbersToSkip { get; set; }
    }

    /// <summary>
    /// The numbers the caret paragraph's list starts at, one a level.
    /// </summary>
    internal class ChangeListStyleStartingIndexesCommandContext : DocumentCommandContextBase
    {
        public ChangeListStyleStartingIndexesCommandContext(RadDocument document, int[] indexesOnAllLevels)
            : base(document)
        {
            this.IndexesOnAllLevels = indexesOnAllLevels;
        }

        public int[] IndexesOnAllLevels { get; private set; }

        public int ListId { get; set; }

        public int[] OldIndexes { get; set; }
    }

    /// <summary>
    /// What the numbering commands share: the caret's paragraph and its list, and the moving of paragraphs between
    /// lists (undone by moving them back).
    /// </summary>
    internal static class ListNumberingHelper
    {
        internal static Paragraph GetCaretParagraph(RadDocument document)
        {
            ParagraphLayoutBox box = document.CaretPosition.GetCurrentParagraphBox();
            return box == null ? null : box.AssociatedParagraph;
        }

        internal static DocumentList GetList(RadDocument document, Paragraph paragraph)
        {
            if (paragraph == null || paragraph.ListId < 0)
            {
                return null;
            }

            return document.ListManager.GetDocumentListById(paragraph.ListId);
        }

        /// <summary>
        /// The list's paragraphs from the given one to its end, in document order.
        /// </summary>
        internal static List<Paragraph> GetParagraphsFrom(DocumentList list, Paragraph paragraph)
        {
            list.EnsureParagraphsAreSorted();
            return list.Paragraphs.SkipWhile(p => p != paragraph).ToList();
        }

        internal static void MoveParagraphs(ListNumberingCommandContext context, IEnumerable<Paragraph> paragraphs, int newListId)
        {
            foreach (Paragraph paragraph in paragraphs)
            {
                context.OldListIds.Add(new KeyValuePair<Paragraph, int>(paragraph, paragraph.ListId));
                paragraph.ListId = newListId;
            }
        }

        internal static void MoveParagraphsBack(ListNumberingCommandContext context)
        {
            foreach (KeyValuePair<Paragraph, int> old in context.OldListIds)
            {
                old.Key.ListId = old.Value;
            }

            context.OldListIds.Clear();
            if (context.CreatedList != null)
            {
                context.Document.ListManager.UnregisterDocumentList(context.CreatedList.ID);
                context.CreatedList = null;
            }
        }
    }

    /// <summary>
    /// What the numbering commands at the caret's paragraph share: they run where that paragraph is in a list, keep the
    /// paragraph, and (unless they say otherwise) are undone by moving the paragraphs back.
    /// </summary>
    internal abstract class ListNumberingCommandBase<TContext> : UndoableDocumentCommandBase<TContext>
        where TContext : ListNumberingCommandContext
    {
        protected override bool CanExecuteOverride(TContext context)
        {
            return ListNumberingHelper.GetList(context.Document, ListNumberingHelper.GetCaretParagraph(context.Document)) != null;
        }

        protected override void PreserveStateBeforeExecute(TContext context)
        {
            context.Paragraph = ListNumberingHelper.GetCaretParagraph(context.Document);
        }

        protected override void UndoOverride(TContext context)
        {
            ListNumberingHelper.MoveParagraphsBack(context);
        }
    }

    /// <summary>
    /// Starts the numbering anew at the caret's paragraph: it and the rest of its list go to a new list, with a copy
    /// of the list's style (so its starting numbers can change alone). At a list's first paragraph nothing changes.
    /// </summary>
    internal class RestartListNumberingCommand : ListNumberingCommandBase<ListNumberingCommandContext>
    {
        protected override void ExecuteOverride(ListNumberingCommandContext context)
        {
            DocumentList list = ListNumberingHelper.GetList(context.Document, context.Paragraph);
            if (list == null)
            {
                return;
            }

            List<Paragraph> paragraphs = ListNumberingHelper.GetParagraphsFrom(list, context.Paragraph);
            if (paragraphs.Count == 0 || paragraphs.Count == list.ParagraphCount)
            {
                return;
            }

            context.CreatedList = new DocumentList(new ListStyle(list.Style), context.Document);
            ListNumberingHelper.MoveParagraphs(context, paragraphs, context.CreatedList.ID);
        }
    }

    /// <summary>
    /// Continues the numbering of the list before: the caret's paragraph and the rest of its list join the list of
    /// the nearest earlier list paragraph that is in another list. Without one nothing changes.
    /// </summary>
    internal class ContinueListNumberingCommand : ListNumberingCommandBase<ListNumberingCommandContext>
    {
        protected override void ExecuteOverride(ListNumberingCommandContext context)
        {
            DocumentList list = ListNumberingHelper.GetList(context.Document, context.Paragraph);
            if (list == null)
            {
                return;
            }

            DocumentList previous = null;
            foreach (Paragraph paragraph in context.Document.EnumerateChildrenOfType<Paragraph>())
            {
                if (paragraph == context.Paragraph)
                {
                    break;
                }

                if (paragraph.ListId >= 0 && paragraph.ListId != list.ID)
                {
                    DocumentList candidate = context.Document.ListManager.GetDocumentListById(paragraph.ListId);
                    if (candidate != null)
                    {
                        previous = candidate;
                    }
                }
            }

            if (previous == null)
            {
                return;
            }

            ListNumberingHelper.MoveParagraphs(context, ListNumberingHelper.GetParagraphsFrom(list, context.Paragraph), previous.ID);
        }
    }

    /// <summary>
    /// Skips numbers after the caret's paragraph (its list counts on from its number plus the skip; at the list's
    /// first paragraph the level starts later).
    /// </summary>
    internal class SetListNumberingCommand : ListNumberingCommandBase<SetListNumberingCommandContext>
    {
        protected override void PreserveStateBeforeExecute(SetListNumberingCommandContext context)
        {
            base.PreserveStateBeforeExecute(context);
            DocumentList list = ListNumberingHelper.GetList(context.Document, context.Paragraph);
            context.OldNumbersToSkip = list == null ? 0 : list.GetNumberSkip(context.Paragraph);
        }

        protected override void ExecuteOverride(SetListNumberingCommandContext context)
        {
            DocumentList list = ListNumberingHelper.GetList(context.Document, context.Paragraph);
            if (list != null)
            {
                list.AddNumberSkip(context.Paragraph, context.NumbersToSkip);
            }
        }

        protected override void UndoOverride(SetListNumberingCommandContext context)
        {
            DocumentList list = ListNumberingHelper.GetList(context.Document, context.Paragraph);
            if (list == null)
            {
                return;
            }

            if (context.OldNumbersToSkip == 0)
            {
                list.RemoveNumberSkip(context.Paragraph);
            }
            else
            {
                list.AddNumberSkip(context.Paragraph, context.OldNumbersToSkip);
            }
        }
    }

    /// <summary>
    /// Sets the starting number of every level of the caret paragraph's list (as many levels as numbers are given);
    /// undo gives back the old ones.
    /// </summary>
    internal class ChangeListStyleStartingIndexesCommand : UndoableDocumentCommandBase<ChangeListStyleStartingIndexesCommandContext>
    {
        protected override bool CanExecuteOverride(ChangeListStyleStartingIndexesCommandContext context)
        {
            return context.IndexesOnAllLevels != null
                && ListNumberingHelper.GetList(context.Document, ListNumberingHelper.GetCaretParagraph(context.Document)) != null;
        }

        protected override void PreserveStateBeforeExecute(ChangeListStyleStartingIndexesCommandContext context)
        {
            DocumentList list = ListNumberingHelper.GetList(context.Document, ListNumberingHelper.GetCaretParagraph(context.Document));
            context.ListId = list == null ? -1 : list.ID;
            context.OldIndexes = list == null ? new int[0] : list.ActualStyle.Levels.Select(level => level.StartingIndex).ToArray();
        }

        protected override void ExecuteOverride(ChangeListStyleStartingIndexesCommandContext context)
        {
            SetIndexes(context, context.IndexesOnAllLevels);
        }

        protected override void UndoOverride(ChangeListStyleStartingIndexesCommandContext context)
        {
            SetIndexes(context, context.OldIndexes);
        }

        private static void SetIndexes(ChangeListStyleStartingIndexesCommandContext context, int[] indexes)
        {
            DocumentList list = context.Document.ListManager.GetDocumentListById(context.ListId);
            if (list == null)
            {
                return;
            }

            IList<ListLevelStyle> levels = list.ActualStyle.Levels;
            for (int i = 0; i < levels.Count && i < indexes.Length; i++)
            {
                levels[i].StartingIndex = indexes[i];
            }

            list.InvalidateAllParagraphs();
        }
    }
}
