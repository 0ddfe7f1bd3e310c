namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The steps of text input the caret goes through: none yet, an input method's composition started, its text
    /// changed, and the text committed (also plain typed text).
    /// </summary>
    public enum InputEvents
    {
        None,
        OnTextInputStart,
        OnTextInputUpdate,
        OnTextInput
    }
}
