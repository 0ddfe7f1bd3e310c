using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A group of items: its key, items, subgroups and parent.
    /// </summary>
    public interface IGroup
    {
        object Key { get; }

        IEnumerable Items { get; }

        int ItemCount { get; }

        bool HasSubgroups { get; }

        IEnumerable<IGroup> Subgroups { get; }

        IGroup ParentGroup { get; }
    }

    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            this.First = first;
            this.Second = second;
        }

        public TFirst First { get; set; }

        public TSecond Second { get; set; }
    }

    /// <summary>
    /// A parent column and the child column that holds its key.
    /// </summary>
    public class FieldDescriptorNamePair
    {
        public FieldDescriptorNamePair(string parentFieldDescriptorName, string childFieldDescriptorName)
        {
            this.ParentFieldDescriptorName = parentFieldDescriptorName;
            this.ChildFieldDescriptorName = childFieldDescriptorName;
        }

        public string ParentFieldDescriptorName { get; set; }

        public string ChildFieldDescriptorName { get; set; }
    }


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

    /// <summary>
    /// A function over the items of a group, such as a count or sum.
    /// </summary>
    public abstract partial class AggregateFunction
    {
    }

    /// <summary>
    /// The value of an aggregate function over a group, with its formatted text.
    /// </summary>
    public partial class AggregateResult
    {
    }

    public partial class AggregateResultCollection : Collection<AggregateResult>
    {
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
