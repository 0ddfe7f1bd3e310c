using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.DocumentLists
{
    /// <summary>
    /// The list (by its ID) whose levels move, and by how much.
    /// </summary>
    internal class IncreaseDocumentListLeftIndentCommandContext : DocumentCommandContextBase
    {
        public IncreaseDocumentListLeftIndentCommandContext(RadDocument document, int listId, double value)
            : base(document)
        {
            this.ListId = listId;
            this.Value = value;
        }

        public int ListId { get; private set; }

        public double Value { get; private set; }

        public double[] OldIndents { get; set; }
    }

    /// <summary>
    /// Moves every level of a list right by the value (left when it is negative, never before the page margin); undo
    /// gives the levels their old indents.
    /// </summary>
    internal class IncreaseDocumentListLeftIndentCommand : UndoableDocumentCommandBase<IncreaseDocumentListLeftIndentCommandContext>
    {
        protected override void PreserveStateBeforeExecute(IncreaseDocumentListLeftIndentCommandContext context)
        {
            DocumentList list = context.Document.ListManager.GetDocumentListById(context.ListId);
            context.OldIndents = list == null ? new double[0] : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(list.Style.Levels, level => level.Indent));
        }

        protected override void ExecuteOverride(IncreaseDocumentListLeftIndentCommandContext context)
        {
            SetIndents(context, (index, indent) => System.Math.Max(0, indent + context.Value));
        }

        protected override void UndoOverride(IncreaseDocumentListLeftIndentCommandContext context)
        {
            SetIndents(context, (index, indent) => context.OldIndents[index]);
        }

        private static void SetIndents(IncreaseDocumentListLeftIndentCommandContext context, System.Func<int, double, double> newIndent)
        {
            DocumentList list = context.Document.ListManager.GetDocumentListById(context.ListId);
            if (list == null)
            {
                return;
            }

            context.Document.BeginStructureChange();
            int index = 0;
            foreach (ListLevelStyle level in list.Style.Levels)
            {
                if (index < context.OldIndents.Length)
                {
                    level.Indent = newIndent(index, level.Indent);
                }

                index++;
            }

            context.Document.EndStructureChange(false);
        }
    }
}
