// Stands in for WPF's System.Windows.UIElement (PresentationCore) in tests under Mono: the recording surface's
// highlight information (ArtOfTest.Common.Design.UI.RecordingSurface.HighlightInfo.Visual) names it in a field, so
// the class needs it to load; the highlight strategy's tests never set it.

namespace System.Windows
{
    public class UIElement
    {
    }
}
