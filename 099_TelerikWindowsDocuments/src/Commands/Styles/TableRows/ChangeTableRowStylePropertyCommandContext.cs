using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.TableRows
{
    /// <summary>
    /// The new value of a TableRow style property and the rows it is given to: those passed in or, if none are,
    /// the rows of the selected cells.
    /// </summary>
    internal class ChangeTableRowStylePropertyCommandContext<TProperty> : ChangeDocumentElementStylePropertyCommandContext<TableRow, TProperty>
    {
        public ChangeTableRowStylePropertyCommandContext(RadDocument document, TProperty newValue)
            : base(document, new ValueBox<TProperty>(newValue))
        {
        }

        public ChangeTableRowStylePropertyCommandContext(RadDocument document, TProperty newValue, IEnumerable<TableRow> rows)
            : base(document, new ValueBox<TProperty>(newValue), rows)
        {
        }

        protected override IEnumerable<TableRow> GetSelectedDocumentElements()
        {
            return CommandHelper.GetSelectedTableCells(this.Document).Select(cell => cell.Row).Distinct();
        }
    }
}
