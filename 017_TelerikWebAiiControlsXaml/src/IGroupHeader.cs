/*
 * Contract for a group header exposing its border and header elements as FrameworkElement values.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGroupHeader : IControl
    {
        FrameworkElement Border { get; }

        FrameworkElement Header { get; }
    }
}
