using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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

    public static class GroupExtensions
    {
        /// <summary>
        /// The group's parents from the top-level one down, then the group itself.
        /// </summary>
        public static IEnumerable<IGroup> ParentsAndSelf(this IGroup group)
        {
            var path = new List<IGroup>();
            for (IGroup current = group; current != null; current = current.ParentGroup)
            {
                path.Insert(0, current);
            }
            return path;
        }

        /// <summary>
        /// The items of the group's innermost subgroups, in order.
        /// </summary>
        public static IEnumerable Leaves(this IGroup group)
        {
            return group.HasSubgroups ? group.Subgroups.Leaves() : group.Items;
        }

        /// <summary>
        /// The items of all the groups' innermost subgroups, in order.
        /// </summary>
        public static IEnumerable Leaves(this IEnumerable groups)
        {
            foreach (object item in groups)
            {
                IGroup group = item as IGroup;
                IEnumerable items = group != null ? group.Leaves() : new[] { item };
                foreach (object leaf in items)
                {
                    yield return leaf;
                }
            }
        }
    }

    /// <summary>
    /// Makes a query of a typed element out of any sequence.
    /// </summary>
    public static class QueryableFactory
    {
        public static IQueryable CreateQueryable(IEnumerable source, Type elementType)
        {
            IQueryable queryable = source as IQueryable;
            if (queryable != null && (elementType == null || queryable.ElementType == elementType))
            {
                return queryable;
            }

            if (elementType == null || elementType == typeof(object))
            {
                return source.Cast<object>().AsQueryable();
            }

            IEnumerable typed = (IEnumerable)typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(elementType).Invoke(null, new object[] { source });
            return Queryable.AsQueryable(typed);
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

    public partial class AggregateResultCollection : RadObservableCollection<AggregateResult>
    {
    }
}
