using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The view of a tree list's root items: under each expanded item follow the items of its children's view, one
    /// level deeper (and under those of them that are expanded, theirs).
    /// </summary>
    public partial class HierarchicalCollectionView : QueryableCollectionView
    {
        private readonly Func<object, IEnumerable> getChildren;
        private readonly HashSet<object> expandedItems = new HashSet<object>();
        private readonly Dictionary<object, HierarchicalChildCollectionView> childViews = new Dictionary<object, HierarchicalChildCollectionView>();
        private readonly Dictionary<object, HierarchicalChildCollectionView> parentViews = new Dictionary<object, HierarchicalChildCollectionView>();
        private readonly Dictionary<object, int> levels = new Dictionary<object, int>();

        public HierarchicalCollectionView(IEnumerable sourceCollection)
            : this(sourceCollection, null)
        {
        }

        /// <param name="getChildren">Gives an item's children (null for none).</param>
        public HierarchicalCollectionView(IEnumerable sourceCollection, Func<object, IEnumerable> getChildren)
            : base(sourceCollection)
        {
            this.getChildren = getChildren;
        }

        /// <summary>
        /// Shows the item's children under it, or hides them again.
        /// </summary>
        public void SetExpanded(object item, bool isExpanded)
        {
            if (item != null && (isExpanded ? this.expandedItems.Add(item) : this.expandedItems.Remove(item)))
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// The item's depth: 0 for a root item, one more for each parent above it.
        /// </summary>
        public int GetLevel(object item)
        {
            int level;
            this.levels.TryGetValue(item, out level);
            return level;
        }

        /// <summary>
        /// The view of the parent's children that holds the item (none for a root item).
        /// </summary>
        public HierarchicalChildCollectionView GetParentView(object item)
        {
            HierarchicalChildCollectionView view;
            this.parentViews.TryGetValue(item, out view);
            return view;
        }

        protected override List<object> CreateView()
        {
            var result = new List<object>();
            this.parentViews.Clear();
            this.levels.Clear();
            this.AddItems(result, base.CreateView(), null, 0);
            return result;
        }

        private void AddItems(List<object> result, IEnumerable items, HierarchicalChildCollectionView view, int level)
        {
            foreach (var item in items)
            {
                result.Add(item);
                this.levels[item] = level;
                if (view != null)
                {
                    this.parentViews[item] = view;
                }

                var children = this.expandedItems.Contains(item) ? this.GetChildView(item) : null;
                if (children != null)
                {
                    this.AddItems(result, children, children, level + 1);
                }
            }
        }

        /// <summary>
        /// The view of the item's children, made once for the children's collection; a change of it shows at once.
        /// </summary>
        private HierarchicalChildCollectionView GetChildView(object item)
        {
            var children = this.getChildren == null ? null : this.getChildren(item);
            HierarchicalChildCollectionView view;
            if (this.childViews.TryGetValue(item, out view) && view.SourceCollection != children)
            {
                view.CollectionChanged -= this.OnChildViewChanged;
                view.Dispose();
                this.childViews.Remove(item);
                view = null;
            }

            if (view == null && children != null)
            {
                view = new HierarchicalChildCollectionView(children) { ParentItem = item };
                view.CollectionChanged += this.OnChildViewChanged;
                this.childViews[item] = view;
            }

            return view;
        }

        private void OnChildViewChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.Refresh();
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

        /// <summary>
        /// The item whose children the view holds.
        /// </summary>
        public object ParentItem { get; internal set; }
    }
}
