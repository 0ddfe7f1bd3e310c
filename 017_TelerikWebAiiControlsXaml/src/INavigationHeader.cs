/*
 * Navigation header contract with a settable underlying element, its navigation panel, and the
 * view buttons list box together with its items.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface INavigationHeader
    {
        FrameworkElement Element { get; set; }

        INavigationPanel NavigationPanel { get; }

        IListBox ViewButtonsListBox { get; }

        IList<IListBoxItem> ViewButtons { get; }
    }
}
