using System.Windows;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Toggles italic on the selection of a <see cref="Controls.RadRichTextBox"/>; it is on where the font style is other than Normal, as the box's ToggleItalic counts it.
    /// </summary>
    public class ToggleItalicCommand : ToggleCommandBase
    {
        public ToggleItalicCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.ToggleItalic();
        }

        protected override bool GetToggleState(Span spanStyle)
        {
            return spanStyle.FontStyle != FontStyles.Normal;
        }
    }
}
