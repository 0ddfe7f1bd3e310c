using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Toggles underline on the selection of a <see cref="Controls.RadRichTextBox"/>; it is on where the underline is other than None, as the box's ToggleUnderline counts it.
    /// </summary>
    public class ToggleUnderlineCommand : ToggleCommandBase
    {
        public ToggleUnderlineCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.AssociatedRichTextBox.ToggleUnderline();
        }

        protected override bool GetToggleState(Span spanStyle)
        {
            return spanStyle.UnderlineDecoration != UnderlineTypes.None;
        }
    }
}
