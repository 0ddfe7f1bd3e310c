using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadPane.
    /// </summary>
    public interface IRadPane : IRadTabItem, ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets whether the pane can float.
        /// </summary>
        bool CanFloat { get; }

        /// <summary>
        /// Gets whether the pane is active.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Gets whether the pane is pinned.
        /// </summary>
        bool IsPinned { get; }

        /// <summary>
        /// Gets whether the pane is in the document host.
        /// </summary>
        bool IsInDocumentHost { get; }

        /// <summary>
        /// Gets whether the pane is the last one in its group.
        /// </summary>
        bool IsLastInGroup { get; }

        /// <summary>
        /// Gets the height of the pane when it is auto hidden.
        /// </summary>
        double AutoHideHeight { get; }

        /// <summary>
        /// Gets the width of the pane when it is auto hidden.
        /// </summary>
        double AutoHideWidth { get; }

        /// <summary>
        /// Gets whether the pane can be docked in the document host.
        /// </summary>
        bool CanDockInDocumentHost { get; }
    }
}
