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

        /// <summary>
        /// 1 for the groups of the first group descriptor, one more for each level below.
        /// </summary>
        int Level { get; }

        AggregateResultCollection AggregateResults { get; }
    }

    /// <summary>
    /// A row of the flat list of a grouped view that is not an item: a group's header or footer.
    /// </summary>
    internal class GroupRowItem
    {
        public GroupRowItem(IGroup group, GroupRowType rowType)
        {
            this.Group = group;
            this.RowType = rowType;
        }

        public IGroup Group { get; private set; }

        public GroupRowType RowType { get; private set; }

        public override bool Equals(object obj)
        {
            GroupRowItem other = obj as GroupRowItem;
            return other != null && object.Equals(this.Group, other.Group) && this.RowType == other.RowType;
        }

        public override int GetHashCode()
        {
            return (this.Group != null ? this.Group.GetHashCode() : 0) ^ (int)this.RowType;
        }
    }

    internal enum GroupRowType
    {
        GroupHeader,
        GroupFooter
    }

    public static class GroupExtensions
    {
        /// <summary>
        /// The rows the group takes in the flat list: its header, then (when expanded) the rows
        /// of its subgroups or its items, then its footer when footers are shown. A collapsed
        /// group takes its header only. Counts are kept in the cache until it is cleared.
        /// </summary>
        public static int GetRowCount(this IGroup group, Func<IGroup, bool> isExpanded, bool showFooters, IDictionary<IGroup, int> cache)
        {
            int count;
            if (cache != null && cache.TryGetValue(group, out count))
            {
                return count;
            }

            bool isRoot = group is QueryableCollectionViewGroupRoot;
            count = isRoot ? 0 : 1;
            if (isRoot || isExpanded(group))
            {
                count += group.HasSubgroups ? group.Subgroups.Sum(g => g.GetRowCount(isExpanded, showFooters, cache)) : group.ItemCount;
                if (showFooters && !isRoot)
                {
                    count++;
                }
            }

            if (cache != null)
            {
                cache[group] = count;
            }
            return count;
        }

        /// <summary>
        /// The first group (at any depth) whose own items hold the item.
        /// </summary>
        public static IGroup FindGroupByItem(this IEnumerable<IGroup> groups, object item)
        {
            foreach (IGroup group in groups)
            {
                IGroup found = group.HasSubgroups ? group.Subgroups.FindGroupByItem(item) : (group.Items.Cast<object>().Contains(item) ? group : null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The elements and, depth first, the children of each.
        /// </summary>
        public static IEnumerable<T> SelectRecursive<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            if (source == null)
            {
                yield break;
            }

            foreach (T element in source)
            {
                yield return element;
                foreach (T child in children(element).SelectRecursive(children))
                {
                    yield return child;
                }
            }
        }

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

    public class AggregateFunctionCollection : RadObservableCollection<AggregateFunction>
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

namespace Telerik.Windows.Data
{
    using System.ComponentModel;

    public static class GroupDescriptorExtensions
    {
        /// <summary>
        /// Ascending goes to descending, anything else to ascending.
        /// </summary>
        public static void CycleGroupSortDirection(this IGroupDescriptor descriptor)
        {
            descriptor.SortDirection = descriptor.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }
    }
}
