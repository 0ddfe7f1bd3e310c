// Stands in for WPF's System.Windows.Media.Imaging.BitmapSource and BitmapImage (PresentationCore) in tests under Mono:
// the step list's row (ArtOfTest.WebAii.Design.UI.StepViewModel) keeps its glyph and picture in fields of them, and
// the code service's sync of a test's coded steps names the row, so it needs them to load; no row is made there.

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public class BitmapImage : BitmapSource
    {
    }
}
