/*
 * Contract for a grid header cell: drag it to the group panel or to another header's gripper,
 * resize it, and read its index, its sorting state, and the elements for filtering, the two
 * grippers and the sort indicator.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml.GridView;
using ArtOfTest.Common;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewHeaderCell : IContentControl
    {
        void DragToGroupPanel();

        /// <summary>
        /// Overload that receives the group panel element to drop on.
        /// </summary>
        void DragToGroupPanel(ArtOfTest.WebAii.Silverlight.FrameworkElement groupPanel);

        /// <summary>
        /// headerCellIndexTarget picks the target header by index, and thumbName picks its
        /// LeftThumb or RightThumb gripper.
        /// </summary>
        void DragToHeaderGripper(int headerCellIndexTarget, HeaderCellThumbName thumbName);

        void Resize(int widthOffset);

        int Index { get; }

        string SortingState { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement FilteringDropDown { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement FieldFilteringControl { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement FilteringControl { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement LeftHeaderGripper { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement RightHeaderGripper { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement SortIndicator { get; }
    }
}
