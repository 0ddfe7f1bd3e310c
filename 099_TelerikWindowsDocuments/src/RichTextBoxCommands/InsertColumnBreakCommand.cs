using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a command that inserts a column break.
    /// </summary>
    public class InsertColumnBreakCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertColumnBreakCommand" /> class.
        /// </summary>
        public InsertColumnBreakCommand(RadRichTextBox editor)
            : base(editor)
        {
        }

        /// <inheritdoc />
        protected override CommandTargets SupportedTargets
        {
            get
            {
                return CommandTargets.DocumentBody;
            }
        }

        /// <inheritdoc />
        protected override bool CanExecuteOverride(object parameter)
        {
            // Column breaks are refused inside tables and while editing headers or footers, even
            // though the base class already filters by target.
            return !this.AssociatedRichTextBox.IsInHeaderFooterEditMode && !this.AssociatedRichTextBox.Document.CaretPosition.IsPositionInsideTable;
        }

        /// <inheritdoc />
        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.InsertColumnBreak();
        }
    }
}
