using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A group of the schedule view's grouping (by resource or date) and its place in the group tree.
    /// </summary>
    public interface IGroupInfo
    {
        IGroupInfo ParentGroupInfo { get; }

        object Name { get; }

        CollectionViewGroup Group { get; }

        int Level { get; }

        bool IsBottomLevel { get; }

        int ItemCount { get; }

        ReadOnlyObservableCollection<object> Items { get; }
    }
}
