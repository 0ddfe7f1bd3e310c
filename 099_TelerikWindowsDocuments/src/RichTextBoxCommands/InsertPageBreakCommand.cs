using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a block inserter command that can insert pagebreak in the current <see cref="RadRichTextBox"/>.
    /// </summary>
    public class InsertPageBreakCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the InsertPageBreakCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public InsertPageBreakCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override CommandTargets SupportedTargets
        {
            get
            {
                // Limited to the document body, so the command is not offered in other command
                // targets.
                return CommandTargets.DocumentBody;
            }
        }

        /// <summary>
        /// Marked as a deleting command because inserting can replace the current selection.
        /// </summary>
        protected override bool IsDeletingCommand
        {
            get
            {
                return true;
            }
        }

        protected override void ExecuteOverride(object parameter)
        {
            // Grouped so that one undo removes both the page break and the new paragraph.
            this.AssociatedRichTextBox.BeginUndoGroup();

            this.AssociatedRichTextBox.InsertPageBreak();
            // Starts a new paragraph after the break, so the caret lands on the next page.
            this.AssociatedRichTextBox.Insert("\r\n");

            this.AssociatedRichTextBox.EndUndoGroup(LocalizationManager.GetString("Documents_Commands_InsertPageBreak_Name"));
        }
    }
}
