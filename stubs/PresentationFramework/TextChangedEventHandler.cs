// Stands in for WPF's System.Windows.Controls.TextChangedEventHandler (PresentationFramework) in tests under Mono: the
// code editor contract (ArtOfTest.WebAii.Design.CodeGeneration.ICodeEditor) takes handlers of it, so an editor that the
// code service's tests hand the service needs it to load; no text box raises it there.

namespace System.Windows.Controls
{
    public class TextChangedEventArgs : EventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
}
