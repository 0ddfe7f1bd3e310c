using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.TableCells
{
    /// <summary>
    /// The new value of a TableCell style property and the cells it is given to: those passed in or, if none are,
    /// the selected cells.
    /// </summary>
    internal class ChangeTableCellStylePropertyCommandContext<TProperty> : ChangeDocumentElementStylePropertyCommandContext<TableCell, TProperty>
    {
        public ChangeTableCellStylePropertyCommandContext(RadDocument document, TProperty newValue)
            : base(document, new ValueBox<TProperty>(newValue))
        {
        }

        public ChangeTableCellStylePropertyCommandContext(RadDocument document, TProperty newValue, IEnumerable<TableCell> cells)
            : base(document, new ValueBox<TProperty>(newValue), cells)
        {
        }

        protected override IEnumerable<TableCell> GetSelectedDocumentElements()
        {
            return CommandHelper.GetSelectedTableCells(this.Document);
        }
    }
}
