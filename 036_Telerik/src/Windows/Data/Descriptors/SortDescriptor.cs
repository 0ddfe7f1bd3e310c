using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    public interface ISortDescriptor : INotifyPropertyChanged
    {
        ListSortDirection SortDirection { get; set; }

        /// <summary>
        /// The key the items are sorted by, read from the item the parameter stands for.
        /// </summary>
        Expression CreateSortKeyExpression(ParameterExpression itemExpression);
    }

    public interface IGroupDescriptor : INotifyPropertyChanged
    {
        ListSortDirection? SortDirection { get; set; }

        /// <summary>
        /// The key the items are grouped by, read from the item the parameter stands for.
        /// </summary>
        Expression CreateGroupKeyExpression(ParameterExpression itemExpression);
    }

    /// <summary>
    /// Base of the member-based sort and group descriptors: reads Member of an item.
    /// </summary>
    public abstract class MemberDescriptorBase : INotifyPropertyChanged
    {
        private string member;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member
        {
            get { return this.member; }
            set { this.member = value; this.OnPropertyChanged("Member"); }
        }

        /// <summary>
        /// The value of Member of the item the parameter stands for.
        /// </summary>
        protected Expression CreateMemberAccessExpression(ParameterExpression itemExpression)
        {
            var builder = ExpressionBuilderFactory.MemberAccess(itemExpression.Type, null, this.Member);
            builder.ParameterExpression = itemExpression;
            return builder.CreateMemberAccessExpression();
        }

        internal Func<object, object> CreateValueGetter(Type elementType)
        {
            var builder = ExpressionBuilderFactory.MemberAccess(elementType, null, this.Member);
            LambdaExpression lambda = builder.CreateLambdaExpression();
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc(lambda);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class SortDescriptor : MemberDescriptorBase, ISortDescriptor
    {
        private ListSortDirection sortDirection;

        public ListSortDirection SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; this.OnPropertyChanged("SortDirection"); }
        }

        public Expression CreateSortKeyExpression(ParameterExpression itemExpression)
        {
            return this.CreateMemberAccessExpression(itemExpression);
        }
    }

    public class GroupDescriptor : AggregatedGroupDescriptorBase
    {
        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            return this.CreateMemberAccessExpression(parameterExpression);
        }
    }

    public class SortDescriptorCollection : RadObservableCollection<ISortDescriptor>
    {
    }

    public class GroupDescriptorCollection : ObservableItemCollection<IGroupDescriptor>
    {
    }

    /// <summary>
    /// One group of a view: its key and the items that share it. A group of a descriptor that has
    /// further descriptors after it holds their groups (its subgroups) as its items. Levels start
    /// at 1 for the groups of the first descriptor.
    /// </summary>
    public class QueryableCollectionViewGroup : AggregateFunctionsGroup, IGroup
    {
        private readonly IEnumerable<AggregateFunction> aggregateFunctions;
        private readonly int level;
        private AggregateResultCollection aggregateResults;

        internal QueryableCollectionViewGroup(object key, IList<object> items)
            : this(key, items, null, null)
        {
        }

        internal QueryableCollectionViewGroup(object key, IList<object> items, QueryableCollectionViewGroup parentGroup, IEnumerable<AggregateFunction> aggregateFunctions)
        {
            this.Key = key;
            this.Items = new ReadOnlyCollection<object>(items);
            this.ParentGroup = parentGroup;
            this.level = parentGroup == null ? 1 : parentGroup.Level + 1;
            this.aggregateFunctions = aggregateFunctions;
        }

        public object Key { get; private set; }

        public ReadOnlyCollection<object> Items { get; private set; }

        public int ItemCount
        {
            get { return this.Items.Count; }
        }

        public virtual int Level
        {
            get { return this.level; }
        }

        public QueryableCollectionViewGroup ParentGroup { get; private set; }

        public bool HasSubgroups
        {
            get { return this.Items.Count > 0 && this.Items[0] is QueryableCollectionViewGroup; }
        }

        public ReadOnlyCollection<IGroup> Subgroups
        {
            get { return new ReadOnlyCollection<IGroup>(this.Items.OfType<IGroup>().ToList()); }
        }

        /// <summary>
        /// The results of the descriptor's aggregate functions over the group's items (the items
        /// of all its subgroups), worked out on first read.
        /// </summary>
        public AggregateResultCollection AggregateResults
        {
            get
            {
                if (this.aggregateResults == null)
                {
                    this.aggregateResults = new AggregateResultCollection();
                    if (this.aggregateFunctions != null)
                    {
                        List<object> leaves = this.Leaves().Cast<object>().ToList();
                        foreach (AggregateFunction function in this.aggregateFunctions)
                        {
                            this.aggregateResults.Add(function.Calculate(leaves));
                        }
                    }
                }
                return this.aggregateResults;
            }
        }

        public int IndexOf(object item)
        {
            return this.Items.IndexOf(item);
        }

        /// <summary>
        /// The innermost group below this one whose items hold the item.
        /// </summary>
        public QueryableCollectionViewGroup FindLastLevelGroupByItem(object item)
        {
            if (!this.HasSubgroups)
            {
                return this.Items.Contains(item) ? this : null;
            }

            return this.Items.Cast<QueryableCollectionViewGroup>().Select(g => g.FindLastLevelGroupByItem(item)).FirstOrDefault(g => g != null);
        }

        /// <summary>
        /// The row at the index of the group's rows (see GroupExtensions.GetRowCount): a header
        /// or footer row item, or a data item; null past the last row.
        /// </summary>
        public object GetRowAtIndex(int index, Func<IGroup, bool> isExpanded, bool showFooters, IDictionary<IGroup, int> cache)
        {
            bool isRoot = this is QueryableCollectionViewGroupRoot;
            if (!isRoot)
            {
                if (index == 0)
                {
                    return new GroupRowItem(this, GroupRowType.GroupHeader);
                }

                index--;
                if (!isExpanded(this))
                {
                    return null;
                }
            }

            if (this.HasSubgroups)
            {
                foreach (QueryableCollectionViewGroup subgroup in this.Items)
                {
                    int count = subgroup.GetRowCount(isExpanded, showFooters, cache);
                    if (index < count)
                    {
                        return subgroup.GetRowAtIndex(index, isExpanded, showFooters, cache);
                    }
                    index -= count;
                }
            }
            else
            {
                if (index < this.Items.Count)
                {
                    return this.Items[index];
                }
                index -= this.Items.Count;
            }

            return showFooters && !isRoot && index == 0 ? new GroupRowItem(this, GroupRowType.GroupFooter) : null;
        }

        public IList<object> GetRowItemsAtRange(int startIndex, int count, Func<IGroup, bool> isExpanded, bool showFooters, IDictionary<IGroup, int> cache)
        {
            var rows = new List<object>();
            for (int index = startIndex; index < startIndex + count; index++)
            {
                object row = this.GetRowAtIndex(index, isExpanded, showFooters, cache);
                if (row == null)
                {
                    break;
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// The index of the item's row among the group's rows, given the groups from the top
        /// level down to the item's own; -1 when a group on the way is collapsed or the item is
        /// not there.
        /// </summary>
        public int GetRowIndexFromItem(object item, IList<IGroup> parentsAndSelfGroups, Func<IGroup, bool> isExpanded, bool showFooters, IDictionary<IGroup, int> cache)
        {
            int index = 0;
            QueryableCollectionViewGroup current = this;
            foreach (QueryableCollectionViewGroup group in parentsAndSelfGroups.OfType<QueryableCollectionViewGroup>())
            {
                int position = current.Items.IndexOf(group);
                if (position < 0 || !isExpanded(group))
                {
                    return -1;
                }

                index += current.Items.Take(position).Cast<IGroup>().Sum(g => g.GetRowCount(isExpanded, showFooters, cache)) + 1;
                current = group;
            }

            int itemIndex = current.Items.IndexOf(item);
            return itemIndex < 0 ? -1 : index + itemIndex;
        }

        IEnumerable IGroup.Items
        {
            get { return this.Items; }
        }

        IEnumerable<IGroup> IGroup.Subgroups
        {
            get { return this.Subgroups; }
        }

        IGroup IGroup.ParentGroup
        {
            get { return this.ParentGroup; }
        }
    }

    /// <summary>
    /// A grouping level of a view: the key an item has at that level.
    /// </summary>
    public class QueryableCollectionViewGroupInfo
    {
        internal QueryableCollectionViewGroupInfo(Func<object, object> groupKeyFunction)
        {
            this.GroupKeyFunction = groupKeyFunction;
        }

        public Func<object, object> GroupKeyFunction { get; private set; }
    }

    /// <summary>
    /// The group above the top-level groups of a view: it has no key, header or footer, and is
    /// always expanded.
    /// </summary>
    public class QueryableCollectionViewGroupRoot : QueryableCollectionViewGroup
    {
        internal QueryableCollectionViewGroupRoot(IList<object> groups)
            : this(groups, new List<QueryableCollectionViewGroupInfo>())
        {
        }

        internal QueryableCollectionViewGroupRoot(IList<object> groups, IList<QueryableCollectionViewGroupInfo> groupInfos)
            : base(null, groups)
        {
            this.GroupInfos = new ReadOnlyCollection<QueryableCollectionViewGroupInfo>(groupInfos);
        }

        /// <summary>
        /// How each level groups: one info per group descriptor, from the top level down.
        /// </summary>
        public ReadOnlyCollection<QueryableCollectionViewGroupInfo> GroupInfos { get; private set; }

        public override int Level
        {
            get { return 0; }
        }
    }
}
