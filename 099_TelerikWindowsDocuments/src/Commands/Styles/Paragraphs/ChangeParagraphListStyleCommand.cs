/*
 * Puts the target paragraphs into a list with the given list style, or takes them out of their
 * list when the style is null. Before execute, the base class records a ParagraphState for each
 * paragraph, keyed by hierarchical index. Undo uses it either to put back a local list id or to
 * clear the property, so that the style's list applies again.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ChangeParagraphListStyleCommand : ChangeParagraphStyleCommandBase<ChangeParagraphListStyleCommandContext, ParagraphState>
    {
        protected override void ExecuteChangeStyle(ChangeParagraphListStyleCommandContext context)
        {
            IEnumerable<Paragraph> paragraphs = context.RestoreDocumentElementsFromIndices();

            // Null style: only paragraphs already in a list are touched. A list id that does not
            // come from a local value is overridden by a local -1. A local id is simply cleared.
            if (context.ListStyle == null)
            {
                foreach (Paragraph paragraph in paragraphs)
                {
                    if (paragraph.IsInList)
                    {
                        if (paragraph.GetPropertyValueSource(Paragraph.ListIdProperty) != RadValueSource.Local)
                        {
                            paragraph.ListId = -1;
                        }
                        else
                        {
                            paragraph.ClearValue(Paragraph.ListIdProperty);
                        }
                    }
                }
            }
            else
            {
                var properList = DocumentList.GetProperListInfo(context.Document);
                DocumentList newlistInfo = null;
                // The list from GetProperListInfo is reused only when its style equals the
                // requested one. Otherwise the first list with that style whose FirstParagraph is
                // null is taken. A new DocumentList is created only when no such list exists.
                if (properList != null && properList.Style.Equals(context.ListStyle))
                {
                    newlistInfo = properList;
                }
                else
                {
                    var listStyle = context.ListStyle;
                    newlistInfo = context.Document.ListManager.GetAllDocumentLists()
                                    .Where(d => d.Style.Equals(listStyle) && d.FirstParagraph == null)// reuse
                                    .FirstOrDefault();
                    if (newlistInfo == null)
                    {
                        newlistInfo = new DocumentList(listStyle, context.Document);
                    }
                }

                foreach (Paragraph paragraph in paragraphs)
                {
                    // Every paragraph gets the same id, so all of them join one list.
                    paragraph.ListId = newlistInfo.ID;
                }
            }
        }

        protected override void UndoChangeStyle(ChangeParagraphListStyleCommandContext context)
        {
            foreach (KeyValuePair<HierarchicalIndex, ValueBox<ParagraphState>> index2OldValue in context.IndexToOldValues)
            {
                Paragraph paragraph = index2OldValue.Key.GetElement<Paragraph>(context.Document);
                ParagraphState oldState = index2OldValue.Value.Value;

                if (oldState.IsListIdSetLocally)
                {
                    paragraph.ListId = oldState.ListId;
                }
                else
                {
                    paragraph.ClearValue(Paragraph.ListIdProperty);
                }
            }
        }

        /// <summary>
        /// StyleName is captured as well, but undo here only uses the two list id fields.
        /// </summary>
        protected override ValueBox<ParagraphState> GetPropertyValue(Paragraph paragraph)
        {
            return new ValueBox<ParagraphState>(new ParagraphState(
                paragraph.StyleName,
                paragraph.GetPropertyValueSource(Paragraph.ListIdProperty) == RadValueSource.Local,
                paragraph.ListId));
        }
    }
}
