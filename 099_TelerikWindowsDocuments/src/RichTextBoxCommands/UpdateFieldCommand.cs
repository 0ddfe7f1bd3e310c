using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that updates the field at the current position.
    /// </summary>
    public class UpdateFieldCommand : FieldRangeStartBaseCommandBase<FieldRangeStart>
    {
        public UpdateFieldCommand(RadRichTextBox editor) : base(editor)
        {
        }
        /// <summary>
        /// Executes the command logic specified in its overrides.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteOverride(object parameter)
        {
            // The field comes from GetCurrentOuterFieldRangeStart, so when fields are nested the
            // outer one at the caret is the one passed to UpdateField.
            FieldRangeStart field = this.GetCurrentOuterFieldRangeStart();
            this.AssociatedRichTextBox.UpdateField(field);
        }
    }
}
