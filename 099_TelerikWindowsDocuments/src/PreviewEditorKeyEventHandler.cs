namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Handles a key that reaches the editor before it acts on it.
    /// </summary>
    public delegate void PreviewEditorKeyEventHandler(object sender, PreviewEditorKeyEventArgs e);
}
