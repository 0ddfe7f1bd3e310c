using System;
using System.Collections;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A grid whose rows form a tree: each item's children come from the child table definition.
    /// </summary>
    public partial class RadTreeListView : GridViewDataControl
    {
        /// <summary>
        /// The binding of an item's expanded state: each row shows its item expanded as the binding tells, and
        /// (two-way) sets it when the row is expanded or collapsed.
        /// </summary>
        public System.Windows.Data.Binding IsExpandedBinding { get; set; }

        public static readonly DependencyProperty DragCueItemTemplateProperty =
            DependencyProperty.Register("DragCueItemTemplate", typeof(DataTemplate), typeof(RadTreeListView), new PropertyMetadata(null));

        /// <summary>
        /// The template that shows the dragged items in the cue of a drag from the tree list.
        /// </summary>
        public DataTemplate DragCueItemTemplate
        {
            get { return (DataTemplate)this.GetValue(DragCueItemTemplateProperty); }
            set { this.SetValue(DragCueItemTemplateProperty, value); }
        }

        /// <summary>
        /// A data item's row is a tree list row (the row styles of the tree list's callers target it).
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride(object item)
        {
            return item is IGroup ? base.GetContainerForItemOverride(item) : new TreeListView.TreeListViewRow();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var treeRow = element as TreeListView.TreeListViewRow;
            var view = this.Items.CollectionView as HierarchicalCollectionView;
            if (treeRow != null && view != null)
            {
                treeRow.Level = view.GetLevel(item);
                treeRow.ParentView = view.GetParentView(item);
                treeRow.ParentItem = treeRow.ParentView == null ? null : ((HierarchicalChildCollectionView)treeRow.ParentView).ParentItem;
                treeRow.Padding = new Thickness(16 * treeRow.Level, 0, 0, 0);
            }

            var row = element as GridViewRow;
            if (row != null && this.IsExpandedBinding != null)
            {
                row.SetBinding(GridViewRow.IsExpandedProperty, this.IsExpandedBinding);
            }
        }

        /// <summary>
        /// The items are shown through a view that puts each expanded item's children under it.
        /// </summary>
        internal override IEnumerable TransformItemsSource(object itemsSource)
        {
            var items = base.TransformItemsSource(itemsSource);
            return items == null || items is QueryableCollectionView ? items : new HierarchicalCollectionView(items, this.GetChildren);
        }

        /// <summary>
        /// The item's children: the child table definition's ItemsSource binding evaluated against the item.
        /// </summary>
        private IEnumerable GetChildren(object item)
        {
            var definition = this.ChildTableDefinitions.OfType<TreeListViewTableDefinition>().FirstOrDefault();
            return definition == null || definition.ItemsSource == null ? null : BindingExpressionHelper.GetValue(item, definition.ItemsSource) as IEnumerable;
        }

        internal override void ToggleHierarchyItemExpandStateCore(object hierarchyItem, bool newState, bool preserveLocalSettings)
        {
            base.ToggleHierarchyItemExpandStateCore(hierarchyItem, newState, preserveLocalSettings);
            var view = this.Items.CollectionView as HierarchicalCollectionView;
            if (view != null)
            {
                view.SetExpanded(hierarchyItem, this.IsExpanded(hierarchyItem));
            }
        }

        /// <summary>
        /// Expanding all goes on while expanding shows more items, so the children's children expand too.
        /// </summary>
        internal override void ToggleHierarchyItemsExpandState(bool isExpanded, bool preserveLocalSettings)
        {
            int count;
            do
            {
                count = this.Items.Count;
                base.ToggleHierarchyItemsExpandState(isExpanded, preserveLocalSettings);
            }
            while (isExpanded && this.Items.Count != count);
        }

        /// <summary>
        /// A row expanded or collapsed (its expander, or its item through IsExpandedBinding) shows or hides its
        /// children; after the row's change is done, since it may come while the row is being made.
        /// </summary>
        private void OnRowIsExpandedChanged(object sender, RowEventArgs e)
        {
            var row = e.Row as GridViewRow;
            var view = this.Items.CollectionView as HierarchicalCollectionView;
            if (row != null && row.GridViewDataControl == this && view != null && row.Item != null)
            {
                var item = row.Item;
                var isExpanded = row.IsExpanded;
                this.Dispatcher.BeginInvoke((Action)(() => view.SetExpanded(item, isExpanded)));
            }
        }
    }

    /// <summary>
    /// The level of a tree list: the binding that gives each item's children.
    /// </summary>
    public class TreeListViewTableDefinition : GridViewTableDefinition
    {
        public System.Windows.Data.Binding ItemsSource { get; set; }
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// A row of the tree list.
    /// </summary>
    public partial class TreeListViewRow : GridViewRow
    {
        /// <summary>
        /// The item whose child the row's item is (none for a root item).
        /// </summary>
        public object ParentItem { get; internal set; }

        /// <summary>
        /// The view of the parent's children that holds the row's item (none for a root item).
        /// </summary>
        public System.Collections.IEnumerable ParentView { get; internal set; }

        /// <summary>
        /// The row's depth in the tree: 0 for a root item, one more for each parent above it.
        /// </summary>
        public int Level { get; internal set; }

        /// <summary>
        /// The row that shows the parent item (none for a root item, or while the parent has no row).
        /// </summary>
        public TreeListViewRow ParentRow
        {
            get
            {
                var tree = this.GridViewDataControl;
                return this.ParentItem == null || tree == null ? null : tree.ItemContainerGenerator.ContainerFromItem(this.ParentItem) as TreeListViewRow;
            }
        }
    }
}
