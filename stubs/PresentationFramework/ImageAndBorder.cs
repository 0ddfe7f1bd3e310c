// Stands in for WPF's System.Windows.Controls.Image, Decorator and Border (PresentationFramework) in tests under Mono:
// the test explorer view's contract (ArtOfTest.WebAii.Design.UI.ITestExplorerView) names its preview image and results
// panel, so a view that the recording tests give a test needs them to load; no image or panel is made there.

namespace System.Windows.Controls
{
    public class Image : FrameworkElement
    {
    }

    public class Decorator : FrameworkElement
    {
    }

    public class Border : Decorator
    {
    }
}
