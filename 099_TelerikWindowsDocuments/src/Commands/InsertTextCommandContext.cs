using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The text to insert at the caret and the style it takes.
    /// </summary>
    internal class InsertTextCommandContext : InsertCommandBaseContext
    {
        public InsertTextCommandContext(RadDocument document, string text, StyleDefinition style)
            : base(document)
        {
            this.Text = text;
            this.Style = style;
        }

        public string Text { get; private set; }

        public StyleDefinition Style { get; private set; }
    }
}
