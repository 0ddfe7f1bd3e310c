using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A view over a source sequence that filters, sorts and groups it by its descriptors. The view
    /// is rebuilt whenever a descriptor collection, a descriptor or an observable source changes.
    /// </summary>
    public class QueryableCollectionView : IEnumerable, INotifyCollectionChanged, INotifyPropertyChanged, IQueryableCollectionView
    {
        private readonly IEnumerable sourceCollection;
        private readonly Type elementType;
        private readonly Dictionary<object, List<object>> heldDescriptors = new Dictionary<object, List<object>>();
        private List<object> items;
        private ReadOnlyCollection<object> groups;
        private QueryableCollectionViewGroupRoot rootGroup;

        public QueryableCollectionView(IEnumerable sourceCollection)
            : this(sourceCollection, null)
        {
        }

        public QueryableCollectionView(IEnumerable sourceCollection, Type itemType)
        {
            if (sourceCollection == null)
            {
                throw new ArgumentNullException("sourceCollection");
            }

            this.sourceCollection = sourceCollection;
            this.elementType = itemType ?? FindElementType(sourceCollection);
            this.FilterDescriptors = new CompositeFilterDescriptorCollection();
            this.SortDescriptors = new SortDescriptorCollection();
            this.GroupDescriptors = new GroupDescriptorCollection();
            this.FilterDescriptors.CollectionChanged += this.OnDescriptorsChanged;
            this.SortDescriptors.CollectionChanged += this.OnDescriptorsChanged;
            this.GroupDescriptors.CollectionChanged += this.OnDescriptorsChanged;

            INotifyCollectionChanged observable = sourceCollection as INotifyCollectionChanged;
            if (observable != null)
            {
                observable.CollectionChanged += this.OnSourceCollectionChanged;
            }
        }

        /// <summary>
        /// Stops following the source collection and the descriptors.
        /// </summary>
        public void Dispose()
        {
            this.FilterDescriptors.CollectionChanged -= this.OnDescriptorsChanged;
            this.SortDescriptors.CollectionChanged -= this.OnDescriptorsChanged;
            this.GroupDescriptors.CollectionChanged -= this.OnDescriptorsChanged;

            INotifyCollectionChanged observable = this.sourceCollection as INotifyCollectionChanged;
            if (observable != null)
            {
                observable.CollectionChanged -= this.OnSourceCollectionChanged;
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Refresh();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable SourceCollection
        {
            get { return this.sourceCollection; }
        }

        public Type ElementType
        {
            get { return this.elementType; }
        }

        public Type ItemType
        {
            get { return this.elementType; }
        }

        /// <summary>
        /// The source as a query over the item type, before filters, sorts and groups.
        /// </summary>
        public IQueryable QueryableSourceCollection
        {
            get { return QueryableFactory.CreateQueryable(this.sourceCollection, this.elementType); }
        }

        /// <summary>
        /// The filters, joined by the collection's logical operator (And unless set otherwise).
        /// </summary>
        public CompositeFilterDescriptorCollection FilterDescriptors { get; private set; }

        public SortDescriptorCollection SortDescriptors { get; private set; }

        public GroupDescriptorCollection GroupDescriptors { get; private set; }

        public int Count
        {
            get { return this.Items.Count; }
        }

        public bool IsEmpty
        {
            get { return this.Items.Count == 0; }
        }

        /// <summary>
        /// The groups by the first group descriptor (null with none), in key order; each holds the
        /// groups by the next descriptor.
        /// </summary>
        public ReadOnlyCollection<object> Groups
        {
            get
            {
                var unused = this.Items;
                return this.groups;
            }
        }

        public bool IsGrouped
        {
            get { return this.Groups != null; }
        }

        /// <summary>
        /// The group that holds the top-level groups (null when the view is not grouped).
        /// </summary>
        public QueryableCollectionViewGroupRoot RootQCVGGroup
        {
            get
            {
                var unused = this.Items;
                return this.rootGroup;
            }
        }

        /// <summary>
        /// The filtered and sorted items as a query over the item type.
        /// </summary>
        public IQueryable FilterAndSortQueryableSourceCollection
        {
            get { return QueryableFactory.CreateQueryable(this.Items, this.elementType); }
        }

        /// <summary>
        /// Whether the items are read on another thread; this view reads them at once, so it is
        /// never loading.
        /// </summary>
        public bool IsAsynchronous { get; set; }

        public bool IsLoading
        {
            get { return false; }
        }

        /// <summary>
        /// Whether editing an item goes through its IEditableObject methods.
        /// </summary>
        public bool ShouldRespectIEditableObject { get; set; }

        private List<object> Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = this.CreateView();
                }
                return this.items;
            }
        }

        public object GetItemAt(int index)
        {
            return this.Items[index];
        }

        public int IndexOf(object item)
        {
            return this.Items.IndexOf(item);
        }

        public void Refresh()
        {
            this.items = null;
            this.groups = null;
            this.rootGroup = null;
            NotifyCollectionChangedEventHandler handler = this.CollectionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            PropertyChangedEventHandler propertyHandler = this.PropertyChanged;
            if (propertyHandler != null)
            {
                propertyHandler(this, new PropertyChangedEventArgs("Count"));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        protected virtual List<object> CreateView()
        {
            IEnumerable<object> query = this.sourceCollection.Cast<object>();

            if (this.FilterDescriptors.Count > 0)
            {
                ParameterExpression item = Expression.Parameter(this.elementType, "item");
                Expression body = null;
                foreach (IFilterDescriptor descriptor in this.FilterDescriptors)
                {
                    Expression next = descriptor.CreateFilterExpression(item);
                    body = body == null ? next : (this.FilterDescriptors.LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(body, next) : Expression.OrElse(body, next));
                }
                var predicate = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(Expression.Lambda(body, item));
                query = query.Where(i => (bool)predicate(i));
            }

            IOrderedEnumerable<object> ordered = null;
            var sortKeys = this.GroupDescriptors.Where(g => g.SortDirection.HasValue)
                .Select(g => Tuple.Create(this.CreateKeyGetter(g.CreateGroupKeyExpression), g.SortDirection.Value))
                .Concat(this.SortDescriptors.Select(s => Tuple.Create(this.CreateKeyGetter(s.CreateSortKeyExpression), s.SortDirection)));
            foreach (var key in sortKeys)
            {
                var getter = key.Item1;
                bool descending = key.Item2 == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (descending ? query.OrderByDescending(getter, ValueComparer.Instance) : query.OrderBy(getter, ValueComparer.Instance))
                    : (descending ? ordered.ThenByDescending(getter, ValueComparer.Instance) : ordered.ThenBy(getter, ValueComparer.Instance));
            }
            List<object> result = (ordered ?? query).ToList();

            List<IGroupDescriptor> groupDescriptors = this.GroupDescriptors.ToList();
            if (groupDescriptors.Count > 0)
            {
                this.groups = new ReadOnlyCollection<object>(this.CreateGroups(result, groupDescriptors, 0, null));
                this.rootGroup = new QueryableCollectionViewGroupRoot(
                    this.groups.ToList(),
                    groupDescriptors.Select(g => new QueryableCollectionViewGroupInfo(this.CreateKeyGetter(g.CreateGroupKeyExpression))).ToList());
            }
            return result;
        }

        /// <summary>
        /// Groups the items by the descriptor at <paramref name="index"/>; each group holds the
        /// groups of the next descriptor, and those of the last descriptor hold the items.
        /// </summary>
        private List<object> CreateGroups(IEnumerable<object> items, List<IGroupDescriptor> descriptors, int index, QueryableCollectionViewGroup parent)
        {
            IGroupDescriptor descriptor = descriptors[index];
            var getter = this.CreateKeyGetter(descriptor.CreateGroupKeyExpression);
            var memberDescriptor = descriptor as AggregatedGroupDescriptorBase;
            var groups = new List<object>();
            foreach (var itemsWithKey in items.GroupBy(getter))
            {
                var children = new List<object>();
                var group = new QueryableCollectionViewGroup(itemsWithKey.Key, children, parent, memberDescriptor != null ? memberDescriptor.AggregateFunctions : null);
                children.AddRange(index + 1 < descriptors.Count ? this.CreateGroups(itemsWithKey, descriptors, index + 1, group) : itemsWithKey);
                groups.Add(group);
            }
            return groups;
        }

        /// <summary>
        /// Compiles the key a descriptor makes for an item into a function of the item.
        /// </summary>
        private Func<object, object> CreateKeyGetter(Func<ParameterExpression, Expression> createKeyExpression)
        {
            ParameterExpression item = Expression.Parameter(this.elementType, "item");
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc(Expression.Lambda(createKeyExpression(item), item));
        }

        private void OnDescriptorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset (a Clear, or changes made while the collection held back its notifications)
            // names no items: the descriptors it held before are let go and every descriptor it
            // holds now is followed, once.
            IList newItems = e.Action == NotifyCollectionChangedAction.Reset ? ((IEnumerable)sender).Cast<object>().ToList() : e.NewItems;
            List<object> held;
            if (e.Action == NotifyCollectionChangedAction.Reset && this.heldDescriptors.TryGetValue(sender, out held))
            {
                foreach (INotifyPropertyChanged descriptor in held.OfType<INotifyPropertyChanged>())
                {
                    descriptor.PropertyChanged -= this.OnDescriptorPropertyChanged;
                }
            }
            if (newItems != null)
            {
                foreach (INotifyPropertyChanged descriptor in newItems.OfType<INotifyPropertyChanged>())
                {
                    descriptor.PropertyChanged += this.OnDescriptorPropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged descriptor in e.OldItems.OfType<INotifyPropertyChanged>())
                {
                    descriptor.PropertyChanged -= this.OnDescriptorPropertyChanged;
                }
            }
            this.heldDescriptors[sender] = ((IEnumerable)sender).Cast<object>().ToList();
            this.Refresh();
        }

        private void OnDescriptorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Refresh();
        }

        private static Type FindElementType(IEnumerable source)
        {
            Type itemType = source.GetType().GetItemType();
            object first;
            if (itemType == typeof(object) && source.TryGetFirstElement(out first) && first != null)
            {
                itemType = first.GetType();
            }
            return itemType;
        }

        /// <summary>
        /// Orders keys with nulls first, comparable values by their own order, others by text.
        /// </summary>
        private sealed class ValueComparer : IComparer<object>
        {
            internal static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return x == null ? (y == null ? 0 : -1) : 1;
                }
                if (x is IComparable && x.GetType() == y.GetType())
                {
                    return ((IComparable)x).CompareTo(y);
                }
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}
