using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that can insert the clipboard contents in the current <see cref="RadRichTextBox"/>.
    /// </summary>
    public class PasteCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the PasteCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public PasteCommand(Controls.RadRichTextBox editor) : base(editor)
        {
        }

        protected override bool IsDeletingCommand
        {
            get
            {
                // Pasting replaces any selected content, so it counts as deleting.
                return true;
            }
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.Paste();
        }
    }
}
