/*
 * Models a content-bearing group panel cell that can be closed and that reports its sort direction
 * as text.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.GridView.GroupPanel
{
    public interface IGridViewGroupPanelCell : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
        void Close();

        string SortDirection { get; }
    }
}
