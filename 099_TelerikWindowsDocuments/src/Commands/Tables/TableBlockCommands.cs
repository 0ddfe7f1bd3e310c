using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Tables
{
    /// <summary>
    /// Where a block stands: the container it is in (kept by hierarchical index, or the section by its index in the
    /// document) and its index among the container's blocks, so that a block taken out can be put back.
    /// </summary>
    internal class BlockPlace
    {
        private readonly HierarchicalIndex indexOfContainer;
        private readonly int sectionIndex = -1;

        public BlockPlace(Block block)
        {
            BlockContainerBase container = (BlockContainerBase)block.Parent;
            Section section = container as Section;
            if (section != null)
            {
                this.sectionIndex = section.ChildIndex;
            }
            else
            {
                this.indexOfContainer = HierarchicalIndex.GetHierarchicalIndexByBox(container.FirstLayoutBox, 0);
            }

            this.BlockIndex = block.ChildIndex;
        }

        public int BlockIndex { get; private set; }

        public BlockContainerBase GetContainer(RadDocument document)
        {
            return this.sectionIndex >= 0 ? document.Sections.ElementAt(this.sectionIndex) : this.indexOfContainer.GetElement<BlockContainerBase>(document);
        }

        public Block GetBlock(RadDocument document)
        {
            return this.GetContainer(document).Blocks.ElementAt(this.BlockIndex);
        }

        /// <summary>
        /// Puts the block at the place: before the block now at its index, or last.
        /// </summary>
        public void Insert(RadDocument document, Block block)
        {
            BlockContainerBase container = this.GetContainer(document);
            if (this.BlockIndex < container.Blocks.Count)
            {
                container.Blocks.AddBefore(container.Blocks.ElementAt(this.BlockIndex), block);
            }
            else
            {
                container.Blocks.Add(block);
            }
        }

        /// <summary>
        /// Takes the block at the place out of its container.
        /// </summary>
        public void Remove(RadDocument document)
        {
            Block block = this.GetBlock(document);
            ((BlockContainerBase)block.Parent).Blocks.Remove(block);
        }
    }

    /// <summary>
    /// The table a table block command works on and the place it stands at.
    /// </summary>
    internal abstract class TableBlockCommandContext : DocumentCommandContextBase
    {
        protected TableBlockCommandContext(RadDocument document, Table table)
            : base(document)
        {
            this.Table = table;
        }

        public Table Table { get; private set; }

        public BlockPlace Place { get; set; }
    }

    internal class InsertParagraphBeforeTableCommandContext : TableBlockCommandContext
    {
        public InsertParagraphBeforeTableCommandContext(RadDocument document, Table table)
            : base(document, table)
        {
        }
    }

    /// <summary>
    /// Puts an empty paragraph before a table that has none before it (so text can be typed there) and the caret in
    /// it; undo takes it out again.
    /// </summary>
    internal class InsertParagraphBeforeTableCommand : UndoableDocumentCommandBase<InsertParagraphBeforeTableCommandContext>
    {
        protected override void PreserveStateBeforeExecute(InsertParagraphBeforeTableCommandContext context)
        {
            if (context.Place == null)
            {
                context.Place = new BlockPlace(context.Table);
            }
        }

        protected override void ExecuteOverride(InsertParagraphBeforeTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            Paragraph paragraph = new Paragraph();
            context.Place.Insert(context.Document, paragraph);
            context.Document.EndStructureChange(false);

            context.Document.CaretPosition.MoveToStartOfDocumentElement(paragraph);
        }

        protected override void UndoOverride(InsertParagraphBeforeTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.Place.Remove(context.Document);
            context.Document.EndStructureChange(true);
        }
    }

    internal class InsertTableCommandContext : TableBlockCommandContext
    {
        public InsertTableCommandContext(RadDocument document, Table table)
            : base(document, table)
        {
        }

        /// <summary>
        /// Gets or sets whether the table goes before the caret's paragraph rather than after it.
        /// </summary>
        public bool ShouldAddTableBeforeCurrentParagraph { get; set; }
    }

    /// <summary>
    /// Puts a copy of the table after (or before) the caret's paragraph and the caret at the table's start; undo takes
    /// the table out again.
    /// </summary>
    internal class InsertTableCommand : UndoableDocumentCommandBase<InsertTableCommandContext>
    {
        protected override void PreserveStateBeforeExecute(InsertTableCommandContext context)
        {
        }

        protected override void ExecuteOverride(InsertTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            Table table = (Table)context.Table.CreateDeepCopy();
            if (context.Place != null)
            {
                context.Place.Insert(context.Document, table);
            }
            else
            {
                Paragraph paragraph = context.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
                BlockContainerBase container = (BlockContainerBase)paragraph.Parent;
                if (context.ShouldAddTableBeforeCurrentParagraph)
                {
                    container.Blocks.AddBefore(paragraph, table);
                }
                else
                {
                    container.Blocks.AddAfter(paragraph, table);
                }
            }

            context.Document.EndStructureChange(false);
            context.Place = new BlockPlace(table);
            context.Document.CaretPosition.MoveToStartOfDocumentElement(table);
        }

        protected override void UndoOverride(InsertTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.Place.Remove(context.Document);
            context.Document.EndStructureChange(true);
        }
    }

    internal class DeleteTableCommandContext : TableBlockCommandContext
    {
        public DeleteTableCommandContext(RadDocument document, Table table)
            : base(document, table)
        {
        }

        public Table DeletedTable { get; set; }
    }

    /// <summary>
    /// Takes a table out of its container; undo puts a copy of it back at its place.
    /// </summary>
    internal class DeleteTableCommand : UndoableDocumentCommandBase<DeleteTableCommandContext>
    {
        protected override void PreserveStateBeforeExecute(DeleteTableCommandContext context)
        {
            if (context.Place == null)
            {
                context.Place = new BlockPlace(context.Table);
                context.DeletedTable = (Table)context.Table.CreateDeepCopy();
            }
        }

        protected override void ExecuteOverride(DeleteTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.Place.Remove(context.Document);
            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(DeleteTableCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.Place.Insert(context.Document, (Table)context.DeletedTable.CreateDeepCopy());
            context.Document.EndStructureChange(true);
        }
    }
}
