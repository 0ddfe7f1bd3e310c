using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context, which is used by the <see cref="IManageStylesDialog.ShowDialog" /> method.
    /// </summary>
    public class ManageStylesDialogContext
    {
        /// <summary>
        /// Gets or sets all the document style definitions.
        /// </summary>
        /// <value>
        /// The style definition collection.
        /// </value>
        public StyleCollection StyleDefinitionCollection { get; internal set; }

        /// <summary>
        /// Gets or sets the create new style definition callback.
        /// </summary>
        /// <value>
        /// The create new style definition callback.
        /// </value>
        public System.Action CreateNewStyleDefinitionCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the edit style definition callback.
        /// </summary>
        /// <value>
        /// The edit style definition callback.
        /// </value>
        public System.Action<StyleDefinition> EditStyleDefinitionCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the delete style definition callback.
        /// </summary>
        /// <value>
        /// The delete style definition callback.
        /// </value>
        public System.Action<StyleDefinition> DeleteStyleDefinitionCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the change document element style name callback.
        /// </summary>
        /// <value>
        /// The change document element style name callback.
        /// </value>
        public System.Action<string> ChangeDocumentElementStyleNameCallback { get; internal set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public RadRichTextBox Owner { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageStylesDialogContext"/> class.
        /// </summary>
        /// <param name="styleDefinitionCollection">The style definition collection.</param>
        /// <param name="createNewStyleDefinitionCallback">The create new style definition callback.</param>
        /// <param name="editStyleDefinitionCallback">The edit style definition callback.</param>
        /// <param name="deleteStyleDefinitionCallback">The delete style definition callback.</param>
        /// <param name="changeDocumentElementStyleNameCallback">The change document element style name callback.</param>
        /// <param name="owner">The owner.</param>
        public ManageStylesDialogContext(
            StyleCollection styleDefinitionCollection,
            System.Action createNewStyleDefinitionCallback,
            System.Action<StyleDefinition> editStyleDefinitionCallback,
            System.Action<StyleDefinition> deleteStyleDefinitionCallback,
            System.Action<string> changeDocumentElementStyleNameCallback,
            RadRichTextBox owner)
        {
            // Callbacks are stored as given, without null checks; the dialog invokes them and they
            // carry out the actual edits.
            this.CreateNewStyleDefinitionCallback = createNewStyleDefinitionCallback;
            this.EditStyleDefinitionCallback = editStyleDefinitionCallback;
            this.DeleteStyleDefinitionCallback = deleteStyleDefinitionCallback;
            this.StyleDefinitionCollection = styleDefinitionCollection;
            this.ChangeDocumentElementStyleNameCallback = changeDocumentElementStyleNameCallback;
            this.Owner = owner;
        }
    }
}
