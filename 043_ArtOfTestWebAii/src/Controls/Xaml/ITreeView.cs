/*
 * Tree view that exposes its top-level items as a list; each ITreeViewItem lists its own children,
 * so the whole tree is walked from here.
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
    public interface ITreeView: IControl
    {
        IList<ITreeViewItem> RootItems { get; }

        string SelectedValuePath { get; set; }
    }
}
