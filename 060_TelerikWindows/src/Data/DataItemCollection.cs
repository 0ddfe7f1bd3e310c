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

    /// <summary>
    /// A function over the items of a group, such as a count or sum; its result is formatted with
    /// ResultFormatString.
    /// </summary>
    public abstract partial class AggregateFunction
    {
        protected AggregateFunction()
        {
            this.ResultFormatString = "{0}";
        }

        public string FunctionName { get; set; }

        public string Caption { get; set; }

        public string ResultFormatString { get; set; }

        public AggregateResult Calculate(IEnumerable items)
        {
            object value = this.CalculateValue(items ?? new object[0]);
            return new AggregateResult(this, value);
        }

        protected abstract object CalculateValue(IEnumerable items);
    }

    public class AggregateFunctionCollection : ObservableCollection<AggregateFunction>
    {
    }

    /// <summary>
    /// The value of an aggregate function over a group, with its formatted text.
    /// </summary>
    public partial class AggregateResult
    {
        public AggregateResult(AggregateFunction function, object value)
        {
            this.FunctionName = function.FunctionName;
            this.Caption = function.Caption;
            this.Value = value;
            this.FormattedValue = string.Format(System.Globalization.CultureInfo.CurrentCulture, function.ResultFormatString ?? "{0}", value);
        }

        public string FunctionName { get; private set; }

        public string Caption { get; private set; }

        public object Value { get; private set; }

        public object FormattedValue { get; private set; }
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
