using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Where a dragged selection goes, and whether it is moved (deleted where it was) or copied.
    /// </summary>
    public class MoveSelectionCommandParameter
    {
        public MoveSelectionCommandParameter(DocumentPosition position, bool deleteSelection)
        {
            this.Position = position;
            this.DeleteSelection = deleteSelection;
        }

        public DocumentPosition Position { get; private set; }

        public bool DeleteSelection { get; private set; }
    }

    /// <summary>
    /// Drops the selection dragged with the mouse at a position: moves it there, or copies it when the parameter
    /// says so. Without a parameter nothing happens.
    /// </summary>
    public class MoveSelectionCommand : RichTextBoxCommandBase
    {
        public MoveSelectionCommand(RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            MoveSelectionCommandParameter moveParameter = parameter as MoveSelectionCommandParameter;
            if (moveParameter == null || moveParameter.Position == null)
            {
                return;
            }

            this.AssociatedRichTextBox.MoveSelection(moveParameter.Position, moveParameter.DeleteSelection);
        }
    }
}
