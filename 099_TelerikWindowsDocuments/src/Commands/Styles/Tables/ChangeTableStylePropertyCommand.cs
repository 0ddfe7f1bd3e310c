using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Tables
{
    /// <summary>
    /// Sets one Table property through delegates; the shared document element property command does the work.
    /// </summary>
    internal class ChangeTableStylePropertyCommand<TProperty> : ChangeDocumentElementStylePropertyCommand<Table, ChangeTableStylePropertyCommandContext<TProperty>, TProperty>
    {
        public ChangeTableStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<Table, TProperty> getter, Action<Table, TProperty> setter)
            : base(stylePropertyDefinition, getter, setter)
        {
        }
    }
}
