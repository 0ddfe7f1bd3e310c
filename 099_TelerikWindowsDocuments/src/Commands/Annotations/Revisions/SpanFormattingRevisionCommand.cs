/*
 * Accepts or rejects the formatting revisions on selected spans by supplying the span update that
 * ChangeSpanStyleCommandBase applies to the selection and to field fragments. Rejecting restores
 * each span's properties, including its style name, from its recorded original properties, while
 * accepting keeps the current formatting. Both cases end by clearing the span's revision info.
 */
using System;
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    internal class SpanFormattingRevisionCommand : ChangeSpanStyleCommandBase<SpanFormattingRevisionCommandContext>
    {
        protected override UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(SpanFormattingRevisionCommandContext context)
        {
            return (s) =>
            {
                if (!context.AcceptChanges)
                {
                    // Starting from cleared properties means the span ends up with the original
                    // values rather than a mix of original and revised ones.
                    s.Properties.ClearProperties();
                    s.Properties.CopyPropertiesFrom(s.Properties.OriginalProperties);

                    s.Properties.StyleName = s.Properties.OriginalProperties.StyleName;
                }

                s.Properties.ClearRevisionInfo();
            };
        }

        /// <summary>
        /// Leaves the span unchanged, so that an undo with an empty selection changes nothing but
        /// the paragraph symbol and the revision info.
        /// </summary>
        protected override UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(SpanFormattingRevisionCommandContext context)
        {
            return (s) =>
                {
                };
        }
    }
}
