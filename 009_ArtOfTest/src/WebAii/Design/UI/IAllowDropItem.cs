/*
 * Lets an item accept or refuse a drop at a Telerik DropPosition.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    internal interface IAllowDropItem
    {
        bool CanDrop(DropPosition position);
    }
}
