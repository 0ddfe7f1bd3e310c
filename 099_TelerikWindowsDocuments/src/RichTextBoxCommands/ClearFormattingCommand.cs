namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that can be used to clear paragraph and span formatting applied to the selected text.
    /// </summary>
    public class ClearFormattingCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the ClearFormattingCommand class.
        /// </summary>
        /// <param name="radRichTextBox">The editor.</param>
        public ClearFormattingCommand(Controls.RadRichTextBox radRichTextBox)
            : base(radRichTextBox)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            // The command takes no parameter, so any parameter is ignored.
            this.AssociatedRichTextBox.ClearFormatting();
        }
    }
}
