using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.TableRows
{
    /// <summary>
    /// Whether table rows repeat at the top of every page: a row property with no style property definition, read and
    /// written through the getter and setter only.
    /// </summary>
    internal class ChangeTableRowRepeatOnEveryPageStylePropertyCommand : ChangeTableRowStylePropertyCommand<bool>
    {
        public ChangeTableRowRepeatOnEveryPageStylePropertyCommand(Func<TableRow, bool> getter, Action<TableRow, bool> setter)
            : base(null, getter, setter)
        {
        }
    }
}
