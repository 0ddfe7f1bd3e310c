/*
 * Declares the navigation view wrapper as a selector that also exposes its pane toggle button,
 * pane root, scroll viewer and flyout overlay.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using Telerik.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IRadNavigationView : ISelector
    {
        RadToggleButton PaneToggleButton { get; }

        FrameworkElement PaneRoot { get; }

        FrameworkElement ScrollViewer { get; }

        FrameworkElement FlyoutOverlay { get; }
    }
}
