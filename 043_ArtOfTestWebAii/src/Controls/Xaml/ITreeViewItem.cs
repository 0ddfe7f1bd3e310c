/*
 * Tree node with expanded and selected flags, its toggle button and header elements, and Toggle
 * and Select actions. Its child items are typed as ITreeViewItem, so a walk over the tree can
 * recurse node by node.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ITreeViewItem: IControl
    {
        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        FrameworkElement ToggleButton { get; }

        FrameworkElement Header { get; }

        IList<ITreeViewItem> Items { get; }

        void Toggle(bool simulateRealUser);

        void Select(bool simulateRealUser);
    }
}
