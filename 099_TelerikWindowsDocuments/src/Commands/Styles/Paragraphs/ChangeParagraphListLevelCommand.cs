/*
 * Changes the list level of paragraphs through the generic paragraph property command, adding a
 * range check before each paragraph is written.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Utils;

    internal class ChangeParagraphListLevelCommand : ChangeParagraphStylePropertyCommand<int>
    {
        public ChangeParagraphListLevelCommand()
            : base(Paragraph.ListLevelProperty, (p) => p.ListLevel, (p, v) => p.ListLevel = v)
        {
        }

        protected override void Validate(Paragraph paragraph, ChangeParagraphStylePropertyCommandContext<int> context)
        {
            base.Validate(paragraph, context);

            Guard.ThrowExceptionIfNull(context.NewValue, "NewValue");

            DocumentList documentList = context.Document.ListManager.GetDocumentListById(paragraph.ListId);
            Guard.ThrowExceptionIfNull(documentList, "documentList");
            // Levels are zero-based. A list style with 9 levels accepts 0 through 8. A value
            // outside that range, or a list id that resolves to no list, is rejected by Guard.
            int max = documentList.ActualStyle.Levels.Count - 1;
            Guard.ThrowExceptionIfNotInRange(0, max, context.NewValue.Value, "listId");
        }
    }
}
