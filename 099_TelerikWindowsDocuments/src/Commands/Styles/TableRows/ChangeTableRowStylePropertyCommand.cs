using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.TableRows
{
    /// <summary>
    /// Sets one TableRow property through delegates; the shared document element property command does the work.
    /// </summary>
    internal class ChangeTableRowStylePropertyCommand<TProperty> : ChangeDocumentElementStylePropertyCommand<TableRow, ChangeTableRowStylePropertyCommandContext<TProperty>, TProperty>
    {
        public ChangeTableRowStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<TableRow, TProperty> getter, Action<TableRow, TProperty> setter)
            : base(stylePropertyDefinition, getter, setter)
        {
        }
    }
}
