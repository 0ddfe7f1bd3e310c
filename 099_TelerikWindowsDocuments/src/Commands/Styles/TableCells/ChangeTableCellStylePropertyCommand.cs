using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.TableCells
{
    /// <summary>
    /// Sets one TableCell property through delegates; the shared document element property command does the work.
    /// </summary>
    internal class ChangeTableCellStylePropertyCommand<TProperty> : ChangeDocumentElementStylePropertyCommand<TableCell, ChangeTableCellStylePropertyCommandContext<TProperty>, TProperty>
    {
        public ChangeTableCellStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<TableCell, TProperty> getter, Action<TableCell, TProperty> setter)
            : base(stylePropertyDefinition, getter, setter)
        {
        }
    }
}
