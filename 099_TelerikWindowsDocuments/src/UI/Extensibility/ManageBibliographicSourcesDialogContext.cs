using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Model;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context, which is used by the <see cref="IManageBibliographicSourcesDialog.ShowDialog(ManageBibliographicSourcesDialogContext)" /> method.
    /// </summary>
    public class ManageBibliographicSourcesDialogContext
    {
        /// <summary>
        /// Gets or sets the rich text editor.
        /// </summary>
        /// <value>
        /// The rich text editor.
        /// </value>
        public RadRichTextBox RadRichTextBox { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageBibliographicSourcesDialogContext" /> class.
        /// </summary>
        /// <param name="radRichTextBox">The rich text editor.</param>
        public ManageBibliographicSourcesDialogContext(RadRichTextBox radRichTextBox)
        {
            this.RadRichTextBox = radRichTextBox;
        }
    }
}
