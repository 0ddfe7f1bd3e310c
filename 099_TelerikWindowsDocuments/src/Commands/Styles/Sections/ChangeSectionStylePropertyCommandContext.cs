using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Sections
{
    /// <summary>
    /// The new value of a Section style property and the sections it is given to: those passed in or, if none are,
    /// the selected sections.
    /// </summary>
    internal class ChangeSectionStylePropertyCommandContext<TProperty> : ChangeDocumentElementStylePropertyCommandContext<Section, TProperty>
    {
        public ChangeSectionStylePropertyCommandContext(RadDocument document, TProperty newValue)
            : base(document, new ValueBox<TProperty>(newValue))
        {
        }

        public ChangeSectionStylePropertyCommandContext(RadDocument document, TProperty newValue, IEnumerable<Section> sections)
            : base(document, new ValueBox<TProperty>(newValue), sections)
        {
        }

        protected override IEnumerable<Section> GetSelectedDocumentElements()
        {
            return CommandHelper.GetSelectedSections(this.Document);
        }
    }
}
