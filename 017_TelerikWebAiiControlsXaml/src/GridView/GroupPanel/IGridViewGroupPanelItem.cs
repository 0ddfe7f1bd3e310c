/*
 * Models a closable group panel item; unlike the cell contract, it does not include IControl.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.GridView.GroupPanel
{
    public interface IGridViewGroupPanelItem : IFrameworkElement, ITargetElement
    {
        void Close();
    }
}
