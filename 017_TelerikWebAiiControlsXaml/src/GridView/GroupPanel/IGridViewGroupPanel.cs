/*
 * Models a grid group panel element whose panel entries come back through a getter-only Items
 * list.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.GridView.GroupPanel
{
    public interface IGridViewGroupPanel : IControl, IFrameworkElement, ITargetElement
    {
        IList<IGridViewGroupPanelItem> Items { get; }
    }
}
