/*
 * Navigation item button contract exposing its path and arrow elements as FrameworkElement values.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface INavigationItemButton : IControl, ITargetElement
    {
        FrameworkElement Path { get; }

        FrameworkElement Arrow { get; }
    }
}
