using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The kind of section break to insert at the caret and the style of the text around it.
    /// </summary>
    internal class InsertSectionBreakCommandContext : InsertCommandBaseContext
    {
        public InsertSectionBreakCommandContext(RadDocument document, SectionBreakType sectionBreakType, StyleDefinition style)
            : base(document)
        {
            this.SectionBreakType = sectionBreakType;
            this.Style = style;
        }

        public SectionBreakType SectionBreakType { get; private set; }

        public StyleDefinition Style { get; private set; }
    }
}
