/*
 * Declares read-only state flags for a navigation view item (selected, focused, expanded and
 * highlighted), along with its content as a string.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using Telerik.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IRadNavigationViewItem : IControl
    {
        bool IsSelected { get; }

        bool IsFocused { get; }

        bool IsExpanded { get; }

        bool IsHighlighted { get; }

         string Content { get; }
    }
}
