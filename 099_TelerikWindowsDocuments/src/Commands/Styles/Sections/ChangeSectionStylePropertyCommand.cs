using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Sections
{
    /// <summary>
    /// Sets one Section property through delegates; the shared document element property command does the work.
    /// </summary>
    internal class ChangeSectionStylePropertyCommand<TProperty> : ChangeDocumentElementStylePropertyCommand<Section, ChangeSectionStylePropertyCommandContext<TProperty>, TProperty>
    {
        public ChangeSectionStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<Section, TProperty> getter, Action<Section, TProperty> setter)
            : base(stylePropertyDefinition, getter, setter)
        {
        }
    }
}
