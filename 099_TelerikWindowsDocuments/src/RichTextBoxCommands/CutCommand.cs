using System.Windows;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that can cuts the selected text in the current <see cref="RadRichTextBox"/>.
    /// </summary>
    public class CutCommand : SelectionEnabledCommand
    {
        /// <summary>
        /// Initializes a new instance of the CutCommand class.
        /// </summary> 
        /// <param name="editor">The editor.</param>
        public CutCommand(Controls.RadRichTextBox editor) : base(editor)
        {
        }

        protected override bool IsDeletingCommand
        {
            get
            {
                // Cutting removes the selection, so it counts as deleting.
                return true;
            }
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.Cut();
        }
    }
}
