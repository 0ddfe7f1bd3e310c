using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A command that works on the selection, so it can run only when something is selected.
    /// </summary>
    public abstract class SelectionEnabledCommand : RichTextBoxCommandBase
    {
        protected SelectionEnabledCommand(RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override bool CanExecuteOverride(object parameter)
        {
            return this.AssociatedRichTextBox != null && !this.AssociatedRichTextBox.Document.Selection.IsEmpty;
        }
    }
}
