using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tree of RadTreeViewItems with single or extended selection, in-place editing of the items and moving
    /// items by drag and drop.
    /// </summary>
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(RadTreeView), new PropertyMetadata(SelectionMode.Single));

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDragDropEnabledProperty =
            DependencyProperty.Register("IsDragDropEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsLineEnabledProperty =
            DependencyProperty.Register("IsLineEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        /// <summary>
        /// What separates the steps of a path to an item (see <see cref="SelectItemByPath"/>).
        /// </summary>
        public static readonly DependencyProperty PathSeparatorProperty =
            DependencyProperty.Register("PathSeparator", typeof(string), typeof(RadTreeView), new PropertyMetadata("\\"));

        public static readonly new DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadTreeView), new PropertyMetadata(null, OnSelectedItemChanged));

        public static readonly RoutedEvent SelectedEvent =
            EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent PreviewSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("PreviewSelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent EditStartedEvent =
            EventManager.RegisterRoutedEvent("EditStarted", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewItemEditedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent PreviewEditedEvent =
            EventManager.RegisterRoutedEvent("PreviewEdited", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewItemEditedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent EditedEvent =
            EventManager.RegisterRoutedEvent("Edited", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewItemEditedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent DragStartedEvent =
            EventManager.RegisterRoutedEvent("DragStarted", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewDragEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent PreviewDragEndedEvent =
            EventManager.RegisterRoutedEvent("PreviewDragEnded", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewDragEndedEventArgs>), typeof(RadTreeView));

        private const string DragFormat = "RadTreeViewDraggedItems";

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private readonly List<object> selectionSnapshot = new List<object>();
        private bool isSyncingSelection;
        private Point? dragStart;

        static RadTreeView()
        {
            EventManager.RegisterClassHandler(typeof(RadTreeView), TreeViewItem.SelectedEvent, new RoutedEventHandler(OnItemSelected));
            EventManager.RegisterClassHandler(typeof(RadTreeView), TreeViewItem.UnselectedEvent, new RoutedEventHandler(OnItemUnselected));
        }

        public RadTreeView()
        {
            this.AllowDrop = true;
            this.selectedItems.CollectionChanged += this.OnSelectedItemsChanged;
        }

        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;

        public event EventHandler<RadRoutedEventArgs> Selected
        {
            add { this.AddHandler(SelectedEvent, value); }
            remove { this.RemoveHandler(SelectedEvent, value); }
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// Raised when the user selects a node, before the selection changes; a handler that marks it handled keeps the
        /// selection as it is.
        /// </summary>
        public event SelectionChangedEventHandler PreviewSelectionChanged
        {
            add { this.AddHandler(PreviewSelectionChangedEvent, value); }
            remove { this.RemoveHandler(PreviewSelectionChangedEvent, value); }
        }

        public event EventHandler<RadTreeViewItemEditedEventArgs> EditStarted
        {
            add { this.AddHandler(EditStartedEvent, value); }
            remove { this.RemoveHandler(EditStartedEvent, value); }
        }

        public event EventHandler<RadTreeViewItemEditedEventArgs> PreviewEdited
        {
            add { this.AddHandler(PreviewEditedEvent, value); }
            remove { this.RemoveHandler(PreviewEditedEvent, value); }
        }

        public event EventHandler<RadTreeViewItemEditedEventArgs> Edited
        {
            add { this.AddHandler(EditedEvent, value); }
            remove { this.RemoveHandler(EditedEvent, value); }
        }

        public event EventHandler<RadTreeViewDragEventArgs> DragStarted
        {
            add { this.AddHandler(DragStartedEvent, value); }
            remove { this.RemoveHandler(DragStartedEvent, value); }
        }

        public event EventHandler<RadTreeViewDragEndedEventArgs> PreviewDragEnded
        {
            add { this.AddHandler(PreviewDragEndedEvent, value); }
            remove { this.RemoveHandler(PreviewDragEndedEvent, value); }
        }

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        public bool IsEditable
        {
            get { return (bool)this.GetValue(IsEditableProperty); }
            set { this.SetValue(IsEditableProperty, value); }
        }

        public bool IsDragDropEnabled
        {
            get { return (bool)this.GetValue(IsDragDropEnabledProperty); }
            set { this.SetValue(IsDragDropEnabledProperty, value); }
        }

        public bool IsLineEnabled
        {
            get { return (bool)this.GetValue(IsLineEnabledProperty); }
            set { this.SetValue(IsLineEnabledProperty, value); }
        }

        /// <summary>
        /// The selected item (the last one selected); setting it selects that item alone.
        /// </summary>
        public new object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public string PathSeparator
        {
            get { return (string)this.GetValue(PathSeparatorProperty); }
            set { this.SetValue(PathSeparatorProperty, value); }
        }

        /// <summary>
        /// Selects the item the path leads to: each step is the text (TextSearch.TextPath member) of an item
        /// among the children of the item before it; the items on the way are expanded so their children
        /// exist. A step that matches no item selects nothing.
        /// </summary>
        public void SelectItemByPath(string path, string separator)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            ItemsControl parent = this;
            object found = null;
            foreach (string step in path.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (found != null)
                {
                    TreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(found) as TreeViewItem;
                    if (container == null)
                    {
                        return;
                    }

                    container.IsExpanded = true;
                    container.UpdateLayout();
                    parent = container;
                }

                found = parent.Items.Cast<object>().FirstOrDefault(item => TextSearch.GetPrimaryTextFromItem(this, item) == step);
                if (found == null)
                {
                    return;
                }
            }

            this.SelectedItem = found;
        }

        /// <summary>
        /// All selected items; more than one only with extended or multiple selection.
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get { return this.selectedItems; }
        }

        /// <summary>
        /// The realized container of the selected item.
        /// </summary>
        public RadTreeViewItem SelectedContainer
        {
            get { return this.SelectedItem != null ? this.ContainerFromItemRecursive(this.SelectedItem) : null; }
        }

        /// <summary>
        /// The realized container of an item at any depth of the tree, or null.
        /// </summary>
        public RadTreeViewItem ContainerFromItemRecursive(object item)
        {
            return FindContainer(this, item);
        }

        internal void OnItemPrepared(RadTreeViewItem container)
        {
            if (this.selectedItems.Contains(container.Item) && !container.IsSelected)
            {
                using (new SyncScope(this))
                {
                    container.IsSelected = true;
                }
            }

            EventHandler<RadTreeViewItemPreparedEventArgs> handler = this.ItemPrepared;
            if (handler != null)
            {
                handler(this, new RadTreeViewItemPreparedEventArgs(container));
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            this.OnItemPrepared((RadTreeViewItem)element);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            this.dragStart = this.IsDragDropEnabled ? e.GetPosition(this) : (Point?)null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!this.dragStart.HasValue || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition(this) - this.dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            this.dragStart = null;
            RadTreeViewItem source = (e.OriginalSource as DependencyObject).ParentOfType<RadTreeViewItem>() ?? e.OriginalSource as RadTreeViewItem;
            if (source == null || source.IsInEditMode)
            {
                return;
            }

            // The whole selection is dragged when the pressed item is part of it, else the pressed item alone.
            List<object> dragged = this.selectedItems.Contains(source.Item) ? this.selectedItems.ToList() : new List<object> { source.Item };
            RadTreeViewDragEventArgs started = new RadTreeViewDragEventArgs(dragged, DragStartedEvent, source);
            source.RaiseEvent(started);
            if (started.Handled)
            {
                return;
            }

            System.Windows.DragDrop.DoDragDrop(this, new DataObject(DragFormat, dragged), DragDropEffects.Move);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            RadTreeViewItem target = GetDropTarget(e);
            e.Effects = e.Data.GetDataPresent(DragFormat) && (target == null || target.IsDropAllowed) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            IList<object> dragged = e.Data.GetData(DragFormat) as IList<object>;
            RadTreeViewItem target = GetDropTarget(e);
            if (dragged == null || (target != null && !target.IsDropAllowed))
            {
                return;
            }

            e.Handled = true;
            RadTreeViewDragEndedEventArgs ended = new RadTreeViewDragEndedEventArgs(dragged, target != null ? target.Item : null, PreviewDragEndedEvent, this);
            this.RaiseEvent(ended);
            if (ended.Handled || target == null)
            {
                return;
            }

            // Unhandled, the items move from the collections they are in into the target item's collection.
            IList targetItems = target.ItemsSource as IList;
            if (targetItems == null || targetItems.IsFixedSize || targetItems.IsReadOnly)
            {
                return;
            }

            foreach (object item in dragged)
            {
                if (item == target.Item)
                {
                    continue;
                }

                RadTreeViewItem container = this.ContainerFromItemRecursive(item);
                ItemsControl owner = container != null ? ItemsControl.ItemsControlFromItemContainer(container) : null;
                IList sourceItems = owner != null ? owner.ItemsSource as IList : null;
                if (sourceItems != null && !sourceItems.IsFixedSize && !sourceItems.IsReadOnly)
                {
                    sourceItems.Remove(item);
                    targetItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Reports the difference between the last reported selection and SelectedItems, and remembers the new one.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            List<object> removed = this.selectionSnapshot.Where(i => !this.selectedItems.Contains(i)).ToList();
            List<object> added = this.selectedItems.Where(i => !this.selectionSnapshot.Contains(i)).ToList();
            this.selectionSnapshot.Clear();
            this.selectionSnapshot.AddRange(this.selectedItems);
            if (added.Count > 0 || removed.Count > 0)
            {
                this.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
            }
        }

        /// <summary>
        /// SelectedItems changed by the caller: the containers and SelectedItem follow it.
        /// </summary>
        private void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.isSyncingSelection)
            {
                return;
            }

            using (new SyncScope(this))
            {
                foreach (object old in this.selectionSnapshot.Where(i => !this.selectedItems.Contains(i)))
                {
                    RadTreeViewItem oldContainer = this.ContainerFromItemRecursive(old);
                    if (oldContainer != null)
                    {
                        oldContainer.IsSelected = false;
                    }
                }

                object last = this.selectedItems.LastOrDefault();
                RadTreeViewItem container = last != null ? this.ContainerFromItemRecursive(last) : null;
                if (container != null)
                {
                    container.IsSelected = true;
                }

                this.SelectedItem = last;
            }

            this.RaiseSelectionChanged();
        }

        private static RadTreeViewItem GetDropTarget(DragEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            return source as RadTreeViewItem ?? (source != null ? source.ParentOfType<RadTreeViewItem>() : null);
        }

        private static RadTreeViewItem FindContainer(ItemsControl parent, object item)
        {
            RadTreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(item) as RadTreeViewItem;
            if (container != null)
            {
                return container;
            }

            foreach (object child in parent.Items)
            {
                ItemsControl childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as ItemsControl;
                if (childContainer != null)
                {
                    container = FindContainer(childContainer, item);
                    if (container != null)
                    {
                        return container;
                    }
                }
            }

            return null;
        }

        private static void OnItemSelected(object sender, RoutedEventArgs e)
        {
            RadTreeView tree = (RadTreeView)sender;
            RadTreeViewItem container = e.OriginalSource as RadTreeViewItem;
            if (container == null || tree.isSyncingSelection)
            {
                return;
            }

            object item = container.Item;
            List<object> unselected = IsExtending(tree) ? new List<object>() : tree.selectedItems.Where(i => i != item).ToList();
            SelectionChangedEventArgs preview = new SelectionChangedEventArgs(PreviewSelectionChangedEvent, unselected, new List<object> { item });
            tree.RaiseEvent(preview);
            if (preview.Handled)
            {
                using (new SyncScope(tree))
                {
                    container.IsSelected = false;
                }

                return;
            }

            using (new SyncScope(tree))
            {
                if (!IsExtending(tree))
                {
                    foreach (object old in tree.selectedItems.Where(i => i != item).ToList())
                    {
                        tree.selectedItems.Remove(old);
                    }
                }

                if (!tree.selectedItems.Contains(item))
                {
                    tree.selectedItems.Add(item);
                }

                tree.SelectedItem = item;
                container.RaiseEvent(new RadRoutedEventArgs(SelectedEvent, container));
            }

            tree.RaiseSelectionChanged();
        }

        /// <summary>
        /// A node unselected by the caller leaves the selection; the WPF tree's own unselecting of the previous node
        /// while the selection is extended with Ctrl does not.
        /// </summary>
        private static void OnItemUnselected(object sender, RoutedEventArgs e)
        {
            RadTreeView tree = (RadTreeView)sender;
            RadTreeViewItem container = e.OriginalSource as RadTreeViewItem;
            if (container == null || tree.isSyncingSelection || IsExtending(tree))
            {
                return;
            }

            using (new SyncScope(tree))
            {
                tree.selectedItems.Remove(container.Item);
                if (tree.SelectedItem == container.Item)
                {
                    tree.SelectedItem = tree.selectedItems.LastOrDefault();
                }
            }

            tree.RaiseSelectionChanged();
        }

        private static bool IsExtending(RadTreeView tree)
        {
            return tree.SelectionMode == SelectionMode.Multiple
                || (tree.SelectionMode == SelectionMode.Extended && (Keyboard.Modifiers & ModifierKeys.Control) != 0);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = (RadTreeView)d;
            if (tree.isSyncingSelection)
            {
                return;
            }

            using (new SyncScope(tree))
            {
                foreach (object old in tree.selectedItems.Where(i => i != e.NewValue).ToList())
                {
                    tree.selectedItems.Remove(old);
                    RadTreeViewItem oldContainer = tree.ContainerFromItemRecursive(old);
                    if (oldContainer != null)
                    {
                        oldContainer.IsSelected = false;
                    }
                }

                if (e.NewValue != null && !tree.selectedItems.Contains(e.NewValue))
                {
                    tree.selectedItems.Add(e.NewValue);
                }

                RadTreeViewItem container = e.NewValue != null ? tree.ContainerFromItemRecursive(e.NewValue) : null;
                if (container != null)
                {
                    container.IsSelected = true;
                }
            }

            tree.RaiseSelectionChanged();
        }

        private sealed class SyncScope : IDisposable
        {
            private readonly RadTreeView tree;
            private readonly bool wasSyncing;

            public SyncScope(RadTreeView tree)
            {
                this.tree = tree;
                this.wasSyncing = tree.isSyncingSelection;
                tree.isSyncingSelection = true;
            }

            public void Dispose()
            {
                this.tree.isSyncingSelection = this.wasSyncing;
            }
        }
    }

    /// <summary>
    /// A node of a RadTreeView: expands, takes part in the tree's selection, can be edited in place (F2 begins,
    /// Enter commits, Escape cancels) and may refuse drops.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
        private readonly Dictionary<EventHandler<Telerik.Windows.RadRoutedEventArgs>, RoutedEventHandler> expandedHandlers =
            new Dictionary<EventHandler<Telerik.Windows.RadRoutedEventArgs>, RoutedEventHandler>();

        /// <summary>
        /// Raised when the node expands (the tree item's own Expanded event), with the suite's routed event data.
        /// </summary>
        public new event EventHandler<Telerik.Windows.RadRoutedEventArgs> Expanded
        {
            add
            {
                RoutedEventHandler handler = (sender, e) => value(sender, e as Telerik.Windows.RadRoutedEventArgs ?? new Telerik.Windows.RadRoutedEventArgs(e.RoutedEvent, e.OriginalSource));
                this.expandedHandlers[value] = handler;
                this.AddHandler(ExpandedEvent, handler);
            }
            remove
            {
                RoutedEventHandler handler;
                if (this.expandedHandlers.TryGetValue(value, out handler))
                {
                    this.RemoveHandler(ExpandedEvent, handler);
                    this.expandedHandlers.Remove(value);
                }
            }
        }

        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(RadTreeViewItem), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDropAllowedProperty =
            DependencyProperty.Register("IsDropAllowed", typeof(bool), typeof(RadTreeViewItem), new PropertyMetadata(true));

        public static readonly DependencyProperty IsDragOverProperty =
            DependencyProperty.Register("IsDragOver", typeof(bool), typeof(RadTreeViewItem), new PropertyMetadata(false));

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
            set { this.SetValue(IsInEditModeProperty, value); }
        }

        public bool IsDropAllowed
        {
            get { return (bool)this.GetValue(IsDropAllowedProperty); }
            set { this.SetValue(IsDropAllowedProperty, value); }
        }

        /// <summary>
        /// Set while something dragged is over the item (a drop would go into it).
        /// </summary>
        public bool IsDragOver
        {
            get { return (bool)this.GetValue(IsDragOverProperty); }
            set { this.SetValue(IsDragOverProperty, value); }
        }

        /// <summary>
        /// The data item the node shows (the node itself when it was added directly).
        /// </summary>
        public object Item
        {
            get
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
                object item = owner != null ? owner.ItemContainerGenerator.ItemFromContainer(this) : null;
                return item != null && item != DependencyProperty.UnsetValue ? item : this;
            }
        }

        /// <summary>
        /// The node this node is a child of; null for a root node.
        /// </summary>
        public RadTreeViewItem ParentItem
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as RadTreeViewItem; }
        }

        public RadTreeView ParentTreeView
        {
            get { return this.ParentOfType<RadTreeView>(); }
        }

        /// <summary>
        /// Puts the node in edit mode when its tree is editable; false if it could not.
        /// </summary>
        public bool BeginEdit()
        {
            RadTreeView tree = this.ParentTreeView;
            if (this.IsInEditMode || tree == null || !tree.IsEditable)
            {
                return false;
            }

            this.IsInEditMode = true;
            this.RaiseEvent(new RadTreeViewItemEditedEventArgs(this.Item, this.Item, RadTreeView.EditStartedEvent, this));
            return true;
        }

        /// <summary>
        /// Ends the edit: PreviewEdited may refuse (Handled), else the node leaves edit mode and Edited follows.
        /// </summary>
        public bool CommitEdit()
        {
            if (!this.IsInEditMode)
            {
                return false;
            }

            RadTreeViewItemEditedEventArgs preview = new RadTreeViewItemEditedEventArgs(this.Item, this.Item, RadTreeView.PreviewEditedEvent, this);
            this.RaiseEvent(preview);
            if (preview.Handled || !this.IsInEditMode)
            {
                return false;
            }

            this.IsInEditMode = false;
            this.RaiseEvent(new RadTreeViewItemEditedEventArgs(this.Item, this.Item, RadTreeView.EditedEvent, this));
            return true;
        }

        public void CancelEdit()
        {
            this.IsInEditMode = false;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTreeView tree = this.ParentTreeView;
            if (tree != null)
            {
                tree.OnItemPrepared((RadTreeViewItem)element);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F2 && !this.IsInEditMode)
            {
                e.Handled = this.BeginEdit();
            }
            else if (e.Key == Key.Enter && this.IsInEditMode)
            {
                this.CommitEdit();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape && this.IsInEditMode)
            {
                this.CancelEdit();
                e.Handled = true;
            }

            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }
    }

    /// <summary>
    /// Data of the ItemPrepared event: the container that was made ready for its item.
    /// </summary>
    public class RadTreeViewItemPreparedEventArgs : EventArgs
    {
        public RadTreeViewItemPreparedEventArgs(RadTreeViewItem preparedItem)
        {
            this.PreparedItem = preparedItem;
        }

        public RadTreeViewItem PreparedItem { get; private set; }
    }

    /// <summary>
    /// Data of the edit events of a node: the item before and after the edit.
    /// </summary>
    public class RadTreeViewItemEditedEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewItemEditedEventArgs(object newValue, object oldValue, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            this.NewValue = newValue;
            this.OldValue = oldValue;
        }

        public object NewValue { get; private set; }

        public object OldValue { get; private set; }
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    /// <summary>
    /// Data of the DragStarted event: the items being dragged.
    /// </summary>
    public class RadTreeViewDragEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewDragEventArgs(IList<object> draggedItems, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            this.DraggedItems = new ReadOnlyCollection<object>(draggedItems);
        }

        public ReadOnlyCollection<object> DraggedItems { get; private set; }
    }

    /// <summary>
    /// Data of the PreviewDragEnded event: the dragged items and the item they were dropped on (null outside
    /// any item); handling it keeps the tree from moving the items.
    /// </summary>
    public class RadTreeViewDragEndedEventArgs : RadTreeViewDragEventArgs
    {
        public RadTreeViewDragEndedEventArgs(IList<object> draggedItems, object targetDropItem, RoutedEvent routedEvent, object source)
            : base(draggedItems, routedEvent, source)
        {
            this.TargetDropItem = targetDropItem;
        }

        public object TargetDropItem { get; private set; }
    }
}
