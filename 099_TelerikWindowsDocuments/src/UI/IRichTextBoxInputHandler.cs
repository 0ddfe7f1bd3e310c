using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Handles a key the rich-text box's presenter received and nothing else handled; true when it did something.
    /// </summary>
    public interface IRichTextBoxInputHandler
    {
        bool HandleInput(RadRichTextBox radRichTextBox, PreviewEditorKeyEventArgs args);
    }
}
