/*
 * Selects which gripper IGridViewHeaderCell.DragToHeaderGripper targets: LeftThumb is 0 and
 * RightThumb is 1.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum HeaderCellThumbName
    {
        LeftThumb,
        RightThumb
    }
}
