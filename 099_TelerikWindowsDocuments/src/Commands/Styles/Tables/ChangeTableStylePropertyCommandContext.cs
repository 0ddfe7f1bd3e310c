using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Tables
{
    /// <summary>
    /// The new value of a Table style property and the tables it is given to: those passed in or, if none are,
    /// the selected tables.
    /// </summary>
    internal class ChangeTableStylePropertyCommandContext<TProperty> : ChangeDocumentElementStylePropertyCommandContext<Table, TProperty>
    {
        public ChangeTableStylePropertyCommandContext(RadDocument document, TProperty newValue)
            : base(document, new ValueBox<TProperty>(newValue))
        {
        }

        public ChangeTableStylePropertyCommandContext(RadDocument document, TProperty newValue, IEnumerable<Table> tables)
            : base(document, new ValueBox<TProperty>(newValue), tables)
        {
        }

        protected override IEnumerable<Table> GetSelectedDocumentElements()
        {
            return CommandHelper.GetSelectedTables(this.Document);
        }
    }
}
