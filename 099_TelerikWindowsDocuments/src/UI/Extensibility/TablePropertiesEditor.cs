using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// What the table properties and table borders dialogs are handed: the rich-text box whose selected table they edit.
    /// </summary>
    public class TablePropertiesEditor
    {
        public TablePropertiesEditor(RadRichTextBox owner)
        {
            this.Owner = owner;
        }

        public RadRichTextBox Owner { get; private set; }
    }
}
