/*
 * List box item contract that adds the item's index.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IMinimizedOutlookBarItem : IListBoxItem
    {
        int ItemIndex { get; }
    }
}
