using System.Windows;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Toggles bold on the selection of a <see cref="Controls.RadRichTextBox"/>; it is on where the weight is other than Normal, as the box's ToggleBold counts it.
    /// </summary>
    public class ToggleBoldCommand : ToggleCommandBase
    {
        public ToggleBoldCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.ToggleBold();
        }

        protected override bool GetToggleState(Span spanStyle)
        {
            return spanStyle.FontWeight != FontWeights.Normal;
        }
    }
}
