/*
 * An observable list of QuickTaskMenuItem values that adds no members.
 */
using System.Collections.ObjectModel;

namespace ArtOfTest.Common.Surface
{
    internal class QuickTaskMenuItemCollection : ObservableCollection<QuickTaskMenuItem>
    {

    }
}
