// Stands in for WPF's System.Windows.Input.KeyboardFocusChangedEventHandler (PresentationCore) in tests under Mono: the
// code editor contract (ArtOfTest.WebAii.Design.CodeGeneration.ICodeEditor) takes handlers of it, so an editor that the
// code service's tests hand the service needs it to load; no focus event is raised there.

namespace System.Windows.Input
{
    public class KeyboardFocusChangedEventArgs : EventArgs
    {
    }

    public delegate void KeyboardFocusChangedEventHandler(object sender, KeyboardFocusChangedEventArgs e);
}
