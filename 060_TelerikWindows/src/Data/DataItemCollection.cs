using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The grid's items: the view over its source, with filtering, sorting, grouping and editing.
    /// </summary>
    public partial class DataItemCollection
    {
    }

    public partial class NotifyGroupCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        public NotifyGroupCollectionChangedEventArgs(NotifyCollectionChangedAction action)
            : base(action)
        {
        }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The view of a tree list's root items.
    /// </summary>
    public partial class HierarchicalCollectionView : QueryableCollectionView
    {
        public HierarchicalCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection)
        {
        }
    }

    /// <summary>
    /// The view of the children of one tree list item.
    /// </summary>
    public partial class HierarchicalChildCollectionView : QueryableCollectionView
    {
        public HierarchicalChildCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection)
        {
        }
    }
}
