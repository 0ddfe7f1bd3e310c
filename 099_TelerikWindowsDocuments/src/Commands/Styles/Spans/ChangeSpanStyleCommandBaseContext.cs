/*
 * Holds what a span style command needs to undo itself: copies of the selected ranges taken before
 * styling, the field fragment styles, and the end-symbol properties of table cells. The dictionary
 * is created here, and the lists are filled on the first execution.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    internal class ChangeSpanStyleCommandBaseContext : DocumentCommandContextBase
    {
        public ChangeSpanStyleCommandBaseContext(RadDocument document)
            : base(document)
        {
            this.TableCelEndSymbolProperties = new Dictionary<Model.TableCell, Model.Styles.SpanProperties>();
        }

        public List<DocumentFragment> DeletedDocumentRanges { get; set; }

        public List<FieldStyleInfo> FieldStyleInfos { get; set; }

        public Dictionary<TableCell, SpanProperties> TableCelEndSymbolProperties { get; set; }
    }
}
