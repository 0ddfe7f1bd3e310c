/*
 * Keeps an ItemsControl's public selection properties (SelectedItem, SelectedIndex, SelectedValue,
 * Text and SelectedItems) in step with a SelectionHelper that holds the actual selection. Setting
 * one of these properties first runs its coerce callback, then its changed callback, which selects
 * through the helper. In Single mode with a non-default collection view, the changed callback
 * moves the view's CurrentItem instead. The helper reports back through
 * SelectionHelperSelectionChanged, which marks item containers, writes every public property back,
 * and raises SelectionChanged. Values and texts are read from items through retrievers built from
 * a path or a binding. When the items change, selected items are held in weak references so a
 * multi-selection can be put back after a Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.Internal;

namespace Telerik.Windows.Controls.Primitives
{
    /// <summary>
    /// The explicit ISelectorInteraction members are the surface the SelectionHelper uses to reach
    /// this control, because the control passes itself as that interface when it creates the
    /// helper.
    /// </summary>
    public class ItemsControlSelector : ItemsControl, IMultiSelector, ISelector, ISelectorInteraction, IAutocomplete
    {
        /// <summary>
        /// Holds the selection state. It is created once in the constructor, and SelectedItems,
        /// SelectedIndex and SelectedItem are read from it.
        /// </summary>
        private SelectionHelper selectionHelper;
        private Binding selectedValueBinding;
        private Binding textBinding;
        /// <summary>
        /// The behavior that matches the current SelectionMode, or the read-only behavior. It is
        /// replaced by GetSelectionBehavior and handed to the helper.
        /// </summary>
        private ISelectionBehavior selectionBehavior;
        /// <summary>
        /// Held weakly so that remembering a selected item does not keep that item alive.
        /// OnItemsChanged fills it, and a non-null new SelectedItem clears it.
        /// </summary>
        private WeakReference cachedSelectedItem;
        /// <summary>
        /// A snapshot of the multi-selection, filled when an items change arrives while something
        /// is selected and the list is empty. After a Reset the snapshot is re-added to the helper
        /// and the list is cleared.
        /// </summary>
        private List<WeakReference> cachedSelectedItems;

        /// <summary>
        /// Returns null both when nothing was cached and when the weakly held item has been
        /// collected. The setter wraps even null in a new WeakReference, which then also reads back
        /// as null.
        /// </summary>
        internal object CachedSelectedItem
        {
            get
            {
                if(this.cachedSelectedItem != null)
                {
                    return this.cachedSelectedItem.Target;
                }

                return null;
            }

            private set
            {
                this.cachedSelectedItem = new WeakReference(value);
            }
        }

        /// <summary>
        /// Decides how selection is routed. When this is false,
        /// PerformSelectionDepandOnCollectionView and AttachAndSyncWithCurrentItem treat
        /// ItemsSource as an ICollectionView and work through its CurrentItem.
        /// </summary>
        bool ISelectorInteraction.IsDefaultCollectionView
        {
            get
            {
                return CollectionViewSource.IsDefaultView(this.ItemsSource as ICollectionView);
            }
        }

        bool ISelectorInteraction.IsItemSelectable(object item)
        {
            return this.IsItemSelectable(item);
        }

        /// <summary>
        /// Returns true for every item by default. Subclasses can override it to keep items from
        /// being selected, and the helper reaches it through ISelectorInteraction.
        /// </summary>
        protected virtual bool IsItemSelectable(object item)
        {
            return true;
        }

        /// <summary>
        /// Set only in OnItemsChanged, around the SelectedIndex coercion that runs on a Reset while
        /// caching is off. While it is active, CoerceSelectedIndex turns any valid index into -1 if
        /// a cached item exists.
        /// </summary>
        InternalScope resetActionCoerce;

        /// <summary>
        /// Returns the Items collection rather than ItemsSource, so the helper sees the same
        /// sequence that SelectedIndex indexes into.
        /// </summary>
        IEnumerable ISelectorInteraction.GetItems()
        {
            return this.Items;
        }

        /// <summary>
        /// Maps a generated container back to its data item through the ItemContainerGenerator.
        /// </summary>
        public virtual object GetDataItem(UIElement container)
        {
            return ItemContainerGenerator.ItemFromContainer(container);
        }

        /// <summary>
        /// Casts ItemsSource to ICollectionView without checking. In this class it is reached only
        /// after IsDefaultCollectionView returned false.
        /// </summary>
        void ISelectorInteraction.MoveCurrentItemInCollectionView(object item)
        {
            (this.ItemsSource as ICollectionView).MoveCurrentTo(item);
        }

        /// <summary>
        /// Defaults to Single. Each change rebuilds the selection behavior through
        /// OnSelectionModeChanged.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode",
            typeof(SelectionMode),
            typeof(ItemsControlSelector),
            new PropertyMetadata(SelectionMode.Single, OnSelectionModeChanged));

        public SelectionMode SelectionMode
        {
            get
            {
                return (SelectionMode)this.GetValue(ItemsControlSelector.SelectionModeProperty);
            }
            set
            {
                this.SetValue(ItemsControlSelector.SelectionModeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true. Each change re-runs AttachAndSyncWithCurrentItem, which subscribes to
        /// or unsubscribes from the view's CurrentChanged.
        /// </summary>
        public static readonly DependencyProperty IsSynchronizedWithCurrentItemProperty =
            DependencyProperty.Register(
            "IsSynchronizedWithCurrentItem",
            typeof(bool),
            typeof(ItemsControlSelector),
            new PropertyMetadata(true, OnIsSynchronizedWithCurrentItemChanged));

        public bool IsSynchronizedWithCurrentItem
        {
            get
            {
                return (bool)this.GetValue(ItemsControlSelector.IsSynchronizedWithCurrentItemProperty);
            }
            set
            {
                this.SetValue(ItemsControlSelector.IsSynchronizedWithCurrentItemProperty, value);
            }
        }

        /// <summary>
        /// Asks the helper on each read instead of keeping its own list.
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                return this.SelectionHelper.GetSelectedItems();
            }
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ItemsControlSelector)d).OnSelectionModeChanged();
        }

        /// <summary>
        /// Overrides should call the base so that the new behavior reaches the SelectionHelper.
        /// </summary>
        protected virtual void OnSelectionModeChanged()
        {
            InitializeSelectionBehavior();
        }

        public SelectionHelper SelectionHelper
        {
            get { return this.selectionHelper; }
            internal set { this.selectionHelper = value; }
        }

        /// <summary>
        /// The order matters: the behavior must exist before the helper, because
        /// InitializeSelectionHelper passes the selectionBehavior field into the helper's
        /// constructor.
        /// </summary>
        public ItemsControlSelector()
            : base()
        {
            InitializeSelectionBehavior();
            InitializeSelectionHelper();
            // The search runs over Items. FindItemWithValue and FindItemWithText use it together
            // with the matching retriever.
            this.ItemSearch = new ItemSearchControl(this.Items);
            // At this point DisplayMemberPathInternal is not yet bound. EndInit creates that
            // binding, and its change callback rebuilds the text retriever.
            InitializeTextRetriever();
            InitializeValueRetriever();

            this.Loaded += OnItemsControlSelectorLoaded;
            this.Unloaded += OnItemsControlSelectorUnloaded;
            this.IsEnabledChanged += OnIsEnabledChanged;
            // OnItemsChanged reads this list when the items change.
            this.cachedSelectedItems = new List<WeakReference>();
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { this.AddHandler(ItemsControlSelector.SelectionChangedEvent, value); }
            remove { this.RemoveHandler(ItemsControlSelector.SelectionChangedEvent, value); }
        }

        /// <summary>
        /// AddOwner reuses the Selector routed event, so handlers registered for
        /// Selector.SelectionChanged also receive this control's event.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = Selector.SelectionChangedEvent.AddOwner(typeof(ItemsControlSelector));

        /// <summary>
        /// Defaults to -1, meaning no selection. CoerceSelectedIndex can redirect or keep the
        /// requested value before OnSelectedIndexChanged selects the item.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyPropertyExtensions.Register(
            "SelectedIndex",
            typeof(int),
            typeof(ItemsControlSelector),
            new PropertyMetadata(-1, OnSelectedIndexChanged, CoerceSelectedIndex));

        public int SelectedIndex
        {
            get
            {
                return (int)this.GetValue(ItemsControlSelector.SelectedIndexProperty);
            }
            set
            {
                this.SetValue(ItemsControlSelector.SelectedIndexProperty, value);
            }
        }

        /// <summary>
        /// CoerceSelectedItem rejects values that are not in Items, so the property keeps its
        /// previous value.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyPropertyExtensions.Register(
            "SelectedItem",
            typeof(object),
            typeof(ItemsControlSelector),
            new PropertyMetadata(null, OnSelectedItemChanged, CoerceSelectedItem));

        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// Coercion keeps an unmatched value only when items exist and something is selected. The
        /// change callback then selects the item whose value matches.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyPropertyExtensions.Register(
            "SelectedValue",
            typeof(object),
            typeof(ItemsControlSelector),
            new PropertyMetadata(null, OnSelectedValueChanged, CoerceSelectedValue));

        public object SelectedValue
        {
            get
            {
                return this.GetValue(SelectedValueProperty);
            }
            set
            {
                this.SetValue(SelectedValueProperty, value);
            }
        }

        /// <summary>
        /// It has no default value. Setting it while SelectedValueBinding is set throws from
        /// EnsureOnlyOneSelectedValueBindingPath.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty =
            DependencyProperty.Register(
            "SelectedValuePath",
            typeof(string),
            typeof(ItemsControlSelector),
            new PropertyMetadata(OnSelectedValuePathChanged));

        public string SelectedValuePath
        {
            get
            {
                return (string)this.GetValue(SelectedValuePathProperty);
            }
            set
            {
                this.SetValue(SelectedValuePathProperty, value);
            }
        }

        /// <summary>
        /// A plain CLR property with no dependency-property support. A change is detected by
        /// reference inequality, and it then validates, rebuilds ValueRetriever and reselects by
        /// the current SelectedValue.
        /// </summary>
        public Binding SelectedValueBinding
        {
            get
            {
                return this.selectedValueBinding;
            }
            set
            {
                if (this.selectedValueBinding != value)
                {
                    this.selectedValueBinding = value;
                    this.OnSelectedValueBindingChanged();
                }
            }
        }

        /// <summary>
        /// A null new value is ignored by OnTextChanged, so clearing Text does not clear the
        /// selection.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyPropertyExtensions.Register(
            "Text",
            typeof(string),
            typeof(ItemsControlSelector),
            new PropertyMetadata(null, OnTextChanged, CoerceText));

        public Binding TextBinding
        {
            get
            {
                return this.textBinding;
            }
            set
            {
                if (this.textBinding != value)
                {
                    this.textBinding = value;
                    this.OnTextBindingChanged();
                }
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(ItemsControlSelector.TextProperty);
            }
            set
            {
                this.SetValue(ItemsControlSelector.TextProperty, value);
            }
        }

        public static readonly DependencyProperty TextPathProperty =
            DependencyProperty.Register(
            "TextPath",
            typeof(string),
            typeof(ItemsControlSelector),
            new PropertyMetadata(OnTextPathChanged));

        public string TextPath
        {
            get
            {
                return (string)this.GetValue(TextPathProperty);
            }
            set
            {
                this.SetValue(TextPathProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true. It turns on the weak-reference snapshot of the multi-selection used to
        /// restore it after a Reset.
        /// </summary>
        public static readonly DependencyProperty EnableSelectionCachingProperty =
            DependencyProperty.Register(
            "EnableSelectionCaching",
            typeof(bool),
            typeof(ItemsControlSelector),
            new PropertyMetadata(true));

        public bool EnableSelectionCaching
        {
            get
            {
                return (bool)this.GetValue(EnableSelectionCachingProperty);
            }
            set
            {
                this.SetValue(EnableSelectionCachingProperty, value);
            }
        }

        public IItemSearchControl ItemSearch { get; private set; }

        public IValueRetriever ValueRetriever { get; private set; }

        public IValueRetriever TextRetriever { get; private set; }

        /// <summary>
        /// Private mirror of DisplayMemberPath, bound in EndInit. Its change callback rebuilds
        /// TextRetriever whenever DisplayMemberPath changes and no TextPath or TextBinding is set.
        /// </summary>
        private static readonly DependencyProperty DisplayMemberPathInternalProperty =
            DependencyProperty.Register(
            "DisplayMemberPathInternal",
            typeof(string),
            typeof(ItemsControlSelector),
            new PropertyMetadata(OnDisplayMemberPathInternalChanged));

        /// <summary>
        /// Setting this only replaces the field and does not update the SelectionHelper, unlike
        /// InitializeSelectionBehavior.
        /// </summary>
        internal ISelectionBehavior SelectionBehavior
        {
            get { return this.selectionBehavior; }
            set
            {
                if (this.selectionBehavior != value)
                {
                    this.selectionBehavior = value;
                }
            }
        }

        /// <summary>
        /// When an override returns true, GetSelectionBehavior returns a ReadOnlySelectionBehavior
        /// whatever the SelectionMode.
        /// </summary>
        internal virtual bool IsReadOnlyInternal
        {
            get { return false; }
        }

        private string DisplayMemberPathInternal
        {
            get
            {
                return (string)this.GetValue(DisplayMemberPathInternalProperty);
            }
            set
            {
                this.SetValue(DisplayMemberPathInternalProperty, value);
            }
        }

        /// <summary>
        /// Null is let through so the selection can be cleared. Any other value that is not in
        /// Items returns UnsetValue, which makes the dependency property keep its current value.
        /// For example, setting an item from another list leaves the old SelectedItem in place.
        /// </summary>
        internal virtual object CoerceSelectedItem(object value)
        {
            if (value != null && !this.Items.Contains(value))
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Returns false by default. Subclasses may override it.
        /// </summary>
        protected virtual bool IsIndexSelectable(int index)
        {
            return false;
        }

        /// <summary>
        /// The handler is removed from the old view before the new source is attached and synced,
        /// so an old view no longer drives the selection.
        /// </summary>
        protected override void OnItemsSourceChanged(
            IEnumerable oldValue,
            IEnumerable newValue)
        {
            if (oldValue is ICollectionView)
            {
                (oldValue as ICollectionView).CurrentChanged -= this.OnCollectionViewCurrentChanged;
            }

            this.AttachAndSyncWithCurrentItem();
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        /// <summary>
        /// Runs the subclass hook first, then snapshots the selection, then re-coerces every public
        /// property against the new items, and finally writes the helper's state back out.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            this.OnItemsChanged(e.Action, e.NewItems, e.OldItems);

            // A snapshot is taken only while the cache list is empty, so repeated changes do not
            // pile up duplicates. OfType skips null entries.
            if (this.SelectedItems.Count > 0 && this.cachedSelectedItems.Count == 0 && this.EnableSelectionCaching)
            {
                var cachedSelection = this.SelectedItems.OfType<object>().Select(ob => new WeakReference(ob));
                this.cachedSelectedItems.AddRange(cachedSelection);
            }

            // The cached item is seeded from SelectedItem when nothing is cached or the cached
            // item was collected.
            if (this.CachedSelectedItem == null)
            {
                this.CachedSelectedItem = this.SelectedItem;
            }

            // In Multiple or Extended mode, removed items are also removed from the helper's
            // selection. Single mode relies on the coercions below.
            if (this.SelectionMode != SelectionMode.Single &&
                e.OldItems != null && e.OldItems.Count > 0)
            {
                this.SelectionHelper.DeselectItems(e.OldItems);
            }

            // During a Reset with caching off, the active scope makes CoerceSelectedIndex return
            // -1 for a valid index whenever a cached item exists, so the old position is not
            // reused.
            if (!this.EnableSelectionCaching && e.Action == NotifyCollectionChangedAction.Reset)
            {
                using (this.resetActionCoerce = new InternalScope())
                {
                    this.CoerceValue(SelectedIndexProperty);
                }
            }
            else
            {
                this.CoerceValue(SelectedIndexProperty);
            }

            // The remaining properties are re-coerced after SelectedIndex so that each is checked
            // again against the changed items.
            this.CoerceValue(SelectedItemProperty);
            this.CoerceValue(SelectedValueProperty);
            this.CoerceValue(TextProperty);

            // After a Reset in a multi-select mode, if the selection shrank compared with the
            // snapshot, the snapshot is re-added. For example, a cache of {A, B, C} with only {A}
            // still selected adds B and C. The cache is cleared so the next change takes a fresh
            // snapshot.
            if (this.SelectionMode != SelectionMode.Single && e.Action == NotifyCollectionChangedAction.Reset &&
                this.SelectedItems.Count != this.cachedSelectedItems.Count && this.EnableSelectionCaching)
            {
                var selectedItemsNotNull = this.SelectedItems.OfType<object>();
                if(selectedItemsNotNull.Any())
                {
                    IEnumerable<object> cachedSelectedItemsNotNull = this.cachedSelectedItems.Select(wr => wr.Target).Except(selectedItemsNotNull);
                    this.SelectionHelper.AddToSelection(cachedSelectedItemsNotNull);
                    this.cachedSelectedItems.Clear();
                }
            }

            // The helper's state is pushed into the public properties only when
            // CanPerformSelection allows it.
            if (this.CanPerformSelection())
            {
                this.UpdatePublicSelectionProperties();
            }
        }

        /// <summary>
        /// Re-raises the helper's change as this control's routed SelectionChanged event. An
        /// override that skips the base call stops the event.
        /// </summary>
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            this.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }

        private static object CoerceSelectedIndex(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedIndex(value);
        }

        private static object CoerceSelectedItem(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedItem(value);
        }

        private static object CoerceSelectedValue(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedValue(value);
        }

        private static object CoerceText(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceText(value);
        }

        /// <summary>
        /// Passes the effective value read back from the object, which is the value after coercion.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedIndexChanged((int)d.GetValue(e.Property));
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedItemChanged(d.GetValue(e.Property));
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).SelectItemWithValue(d.GetValue(e.Property));
        }

        /// <summary>
        /// A null text is ignored here. Any other value is converted with ToString and used to look
        /// up an item.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                (d as ItemsControlSelector).SelectItemWithText(e.NewValue.ToString());
            }
        }

        private static void OnTextPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnTextPathChanged();
        }

        private static void OnDisplayMemberPathInternalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnDisplayMemberPathInternalChanged();
        }

        private static void OnSelectedValuePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedValuePathChanged();
        }

        private static void OnIsSynchronizedWithCurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).AttachAndSyncWithCurrentItem();
        }

        /// <summary>
        /// Works only when ItemsSource is not a default view. It always unsubscribes first so the
        /// handler is never attached twice. With sync on, it resubscribes and selects the view's
        /// current item if it has one.
        /// </summary>
        private void AttachAndSyncWithCurrentItem()
        {
            if (!(this as ISelectorInteraction).IsDefaultCollectionView)
            {
                (this.ItemsSource as ICollectionView).CurrentChanged -= this.OnCollectionViewCurrentChanged;
                if (this.IsSynchronizedWithCurrentItem)
                {
                    (this.ItemsSource as ICollectionView).CurrentChanged += this.OnCollectionViewCurrentChanged;
                    if ((this.ItemsSource as ICollectionView).CurrentItem != null)
                    {
                        this.selectionHelper.SelectItems(new object[] { (this.ItemsSource as ICollectionView).CurrentItem });
                    }
                }
            }
        }

        /// <summary>
        /// The handler is removed and added again so that a control loaded more than once stays
        /// subscribed only once. Unloaded removes it.
        /// </summary>
        private void OnItemsControlSelectorLoaded(object sender, RoutedEventArgs e)
        {
            var control = sender as ItemsControlSelector;

            if (control.ItemsSource is ICollectionView && this.IsSynchronizedWithCurrentItem)
            {
                (control.ItemsSource as ICollectionView).CurrentChanged -= this.OnCollectionViewCurrentChanged;
                (control.ItemsSource as ICollectionView).CurrentChanged += this.OnCollectionViewCurrentChanged;
            }
        }

        private void OnItemsControlSelectorUnloaded(object sender, RoutedEventArgs e)
        {
            var control = sender as ItemsControlSelector;

            if (control.ItemsSource is ICollectionView)
            {
                (control.ItemsSource as ICollectionView).CurrentChanged -= this.OnCollectionViewCurrentChanged;
            }
        }

        /// <summary>
        /// Copies the helper's state into the four properties while an ActiveSelectionScope on the
        /// helper is open. Each property is set only when it differs, which keeps the change
        /// callbacks from re-running needlessly.
        /// </summary>
        private void UpdatePublicSelectionProperties()
        {
            using (new Telerik.Windows.Controls.Internal.ActiveSelectionScope(this.SelectionHelper))
            {
                var selectedItem = this.selectionHelper.SelectedItem;

                if(!object.Equals(this.SelectedItem, selectedItem))
                {
                    this.SelectedItem = selectedItem;
                }

                var selectedIndex = this.selectionHelper.SelectedIndex;

                if(this.SelectedIndex != selectedIndex)
                {
                    this.SelectedIndex = selectedIndex;
                }

                // The value and text are taken from SelectedItem as it stands after the assignment
                // above, which coercion may have rejected.
                var selectedValue = this.GetItemValue(this.SelectedItem);

                if(!object.Equals(this.SelectedValue, selectedValue))
                {
                    this.SelectedValue = selectedValue;
                }

                string selectedText = this.GetItemText(this.SelectedItem);

                if (!object.Equals(this.Text, selectedText))
                {
                    this.Text = selectedText;
                }
            }
        }

        private object GetItemValue(object item)
        {
            return this.ValueRetriever.GetValue(item);
        }

        /// <summary>
        /// A null item gives a null text. Otherwise Convert.ToString turns a null retrieved value
        /// into an empty string.
        /// </summary>
        private string GetItemText(object item)
        {
            if (item != null)
            {
                return Convert.ToString(this.TextRetriever.GetValue(item));
            }

            return null;
        }

        /// <summary>
        /// Called before SelectedIndex is completely updated from the control.
        /// If CachedSelectedItem is in the items collection, we prevent SelectedIndex from being updated if it's different for the new CachedSelectedItem.
        /// </summary>
        private object CoerceSelectedIndex(object value)
        {
            // Only non-negative integers are adjusted, so -1 passes through unchanged and clears
            // the selection.
            if (value is int && ((int)value) > -1)
            {
                int selectedIndex = (int)value;
                // An out-of-range index keeps the helper's current index. With 3 items, asking for
                // 5 yields whatever the helper already holds.
                if (selectedIndex >= this.Items.Count)
                {
                    return this.selectionHelper.SelectedIndex;
                }

                // When a cached item exists, the index is redirected to that item's position. With
                // the cached item at position 2, asking for 0 yields 2. If the cached item is
                // gone, or the reset scope is active, the result is -1.
                if (this.CachedSelectedItem != null)
                {
                    if (!this.Items.Contains(this.CachedSelectedItem) ||
                        (resetActionCoerce != null && resetActionCoerce.IsActive))
                    {
                        return -1;
                    }
                    else
                    {
                        return this.Items.IndexOf(this.CachedSelectedItem);
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// An unmatched value is kept when items exist and an item is selected. Setting 7 with no
        /// item valued 7 but an item selected keeps 7. With no items or no selection, UnsetValue
        /// keeps the previous value instead.
        /// </summary>
        private object CoerceSelectedValue(object value)
        {
            if (value != null)
            {
                if (this.FindItemWithValue(value) == null)
                {
                    if (!this.Items.OfType<object>().Any() || this.SelectedItem == null)
                    {
                        return DependencyProperty.UnsetValue;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// A non-string value becomes null through the as cast. On no match with an empty list or
        /// no selection, null is returned, so Text is cleared rather than left unchanged.
        /// </summary>
        private object CoerceText(object value)
        {
            string text = value as string;

            if (this.FindItemWithText(text) == DependencyProperty.UnsetValue)
            {
                if (!this.Items.OfType<object>().Any() || this.SelectedItem == null)
                {
                    return null;
                }
            }

            return text;
        }

        /// <summary>
        /// If TextBinding is also set, the check throws before the retriever is rebuilt, even
        /// though the new path is already stored.
        /// </summary>
        private void OnTextPathChanged()
        {
            this.EnsureOnlyOneTextBindingPath();
            this.InitializeTextRetriever();
            this.SelectItemWithText(this.Text);
        }

        /// <summary>
        /// Runs the same sequence as a path change: validate, rebuild, then reselect by the current
        /// Text.
        /// </summary>
        private void OnTextBindingChanged()
        {
            this.EnsureOnlyOneTextBindingPath();
            this.InitializeTextRetriever();
            this.SelectItemWithText(this.Text);
        }

        /// <summary>
        /// Validates first, then rebuilds the value retriever, then reselects using the new way of
        /// reading values.
        /// </summary>
        private void OnSelectedValuePathChanged()
        {
            this.EnsureOnlyOneSelectedValueBindingPath();
            this.InitializeValueRetriever();
            this.SelectItemWithValue(this.SelectedValue);
        }

        private void OnSelectedValueBindingChanged()
        {
            this.EnsureOnlyOneSelectedValueBindingPath();
            this.InitializeValueRetriever();
            this.SelectItemWithValue(this.SelectedValue);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Sets one state from each pair: Normal or Disabled, and Focused or Unfocused.
        /// </summary>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            }

            if (this.IsFocused)
            {
                VisualStateManager.GoToState(this, "Focused", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unfocused", useTransitions);
            }
        }

        protected virtual void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
        }

        protected virtual void InitializeValueRetriever()
        {
            this.ValueRetriever = new ValueRetriever(this.SelectedValuePath, this.SelectedValueBinding);
        }

        /// <summary>
        /// Falls back to DisplayMemberPathInternal only when neither TextPath nor TextBinding is
        /// set. The binding passed in that branch is always null.
        /// </summary>
        protected virtual void InitializeTextRetriever()
        {
            if (string.IsNullOrEmpty(this.TextPath) && TextBinding == null)
            {
                this.TextRetriever = new ValueRetriever(this.DisplayMemberPathInternal, this.TextBinding);
            }
            else
            {
                this.TextRetriever = new ValueRetriever(this.TextPath, this.TextBinding);
            }
        }

        /// <summary>
        /// The path is tested against null, so an empty-string path together with a binding still
        /// throws.
        /// </summary>
        private void EnsureOnlyOneSelectedValueBindingPath()
        {
            if (this.selectedValueBinding != null && this.SelectedValuePath != null)
            {
                throw new InvalidOperationException("Cannot set both SelectedValueBinding and SelectedValuePath.");
            }
        }

        private void EnsureOnlyOneTextBindingPath()
        {
            if (this.textBinding != null && this.TextPath != null)
            {
                throw new InvalidOperationException("Cannot set both TextBinding and TextPath.");
            }
        }

        private void OnItemsChanged(NotifyCollectionChangedAction action, IList newItems, IList oldItems)
        {
            this.UpdateItems(action, newItems, oldItems);
        }

        /// <summary>
        /// An empty hook that runs on every items change, before any selection bookkeeping.
        /// </summary>
        protected virtual void UpdateItems(NotifyCollectionChangedAction action, IList newItems, IList oldItems)
        {
        }

        /// <summary>
        /// Coercion has already bounded the index by Items.Count, so Items[index] is only read for
        /// values from 0 to Count - 1.
        /// </summary>
        private void OnSelectedIndexChanged(int index)
        {
            object dataItem = index > -1 ? this.Items[index] : null;
            this.PerformSelectionDepandOnCollectionView(dataItem);
        }

        /// <summary>
        /// Clearing the cache stops later SelectedIndex coercions from redirecting to an item the
        /// user has moved away from.
        /// </summary>
        private void OnSelectedItemChanged(object item)
        {
            if (item != null)
            {
                this.CachedSelectedItem = null;
            }

            this.PerformSelectionDepandOnCollectionView(item);
        }

        /// <summary>
        /// In Single mode over a non-default view, selection goes through MoveCurrentTo. The view's
        /// CurrentChanged then reaches OnCollectionViewCurrentChanged, which selects through the
        /// helper. Otherwise a null item is passed to DeselectItems in a one-element array, and any
        /// other item to SelectItems.
        /// </summary>
        private void PerformSelectionDepandOnCollectionView(object item)
        {
            var selectorInteraction = this as ISelectorInteraction;
            if (this.SelectionMode == SelectionMode.Single && !selectorInteraction.IsDefaultCollectionView)
            {
                selectorInteraction.MoveCurrentItemInCollectionView(item);
            }
            else
            {
                if (item == null)
                {
                    this.selectionHelper.DeselectItems(new object[] { item });
                }
                else
                {
                    this.selectionHelper.SelectItems(new object[] { item });
                }
            }
        }

        private void OnSelectedValueChanged(object value)
        {
            this.SelectItemWithValue(value);
        }

        /// <summary>
        /// Returns the current item when its value already equals the requested one. Otherwise it
        /// searches, clears the selection when nothing matches, selects the found item, and returns
        /// the found item, which may be null.
        /// </summary>
        private object SelectItemWithValue(object value)
        {
            object item = this.SelectedItem;

            if (!object.Equals(this.GetItemValue(item), value))
            {
                object foundItem = this.FindItemWithValue(value);

                if (item != foundItem)
                {
                    if (foundItem == null)
                    {
                        this.selectionHelper.ClearSelection();
                    }
                    else
                    {
                        this.PerformSelectionDepandOnCollectionView(foundItem);
                    }
                }

                return foundItem;
            }

            return item;
        }

        /// <summary>
        /// Works like SelectItemWithValue but compares texts. A failed search here comes back as
        /// UnsetValue, which is treated like null and clears the selection.
        /// </summary>
        private object SelectItemWithText(string text)
        {
            object item = this.SelectedItem;

            if (!Object.Equals(this.GetItemText(item), text))
            {
                object foundItem = this.FindItemWithText(text);

                if (item != foundItem)
                {
                    if (foundItem == null || foundItem == DependencyProperty.UnsetValue)
                    {
                        this.selectionHelper.ClearSelection();
                    }
                    else
                    {
                        this.PerformSelectionDepandOnCollectionView(foundItem);
                    }
                }

                return foundItem;
            }

            return item;
        }

        /// <summary>
        /// A failed search yields null, which SelectItemWithValue and CoerceSelectedValue check
        /// for.
        /// </summary>
        private object FindItemWithValue(object value)
        {
            return this.ItemSearch.FindItem(itemValue => object.Equals(itemValue, value), this.ValueRetriever);
        }

        /// <summary>
        /// Compares the ToString of each retrieved value with string equality, which is
        /// case-sensitive, so "apple" does not match "Apple". A miss is turned into UnsetValue.
        /// </summary>
        private object FindItemWithText(string text)
        {
            return this.ItemSearch.FindItem(itemOrText => itemOrText != null && Object.Equals(itemOrText.ToString(), text), this.TextRetriever) ??
                   DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Container flags and public properties are updated inside the scope, and the event is
        /// raised only after the scope closes.
        /// </summary>
        private void SelectionHelperSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new Telerik.Windows.Controls.Internal.ActiveSelectionScope(this.SelectionHelper))
            {
                this.SelectContainers(e.AddedItems, true);
                this.SelectContainers(e.RemovedItems, false);

                this.UpdatePublicSelectionProperties();
            }

            this.OnSelectionChanged(e);
        }

        /// <summary>
        /// Items without a container are dropped before any flag is set. Removed items are cleared
        /// after added ones are marked.
        /// </summary>
        private void SelectContainers(IEnumerable enumerable, bool select)
        {
            List<ISelectorItem> containers =
                enumerable.OfType<object>()
                          .Select(item => this.ContainerFromItemOrContainer(item))
                          .Where(item => item!=null)
                          .ToList();

            foreach (var container in containers)
            {
                container.IsSelected = select;
            }
        }

        /// <summary>
        /// Binds the private mirror to this control's own DisplayMemberPath, so path changes reach
        /// OnDisplayMemberPathInternalChanged.
        /// </summary>
        private void BindDisplayMemberPathProperties()
        {
            this.SetBinding(DisplayMemberPathInternalProperty, new Binding { Path = new PropertyPath("DisplayMemberPath"), Source = this });
        }

        private void OnDisplayMemberPathInternalChanged()
        {
            this.InitializeTextRetriever();
        }

        /// <summary>
        /// Ignores an empty view. Otherwise the view's current item is selected through the helper.
        /// </summary>
        private void OnCollectionViewCurrentChanged(object sender, EventArgs e)
        {
            if (!((ICollectionView)sender).IsEmpty)
            {
                this.selectionHelper.SelectItems(new object[] { (this.ItemsSource as ICollectionView).CurrentItem });
            }
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.OnIsEnabledChanged(e);
        }

        /// <summary>
        /// The helper is created only if none exists, with the behavior built just before and with
        /// SelectionHelperSelectionChanged as its change callback.
        /// </summary>
        private void InitializeSelectionHelper()
        {
            if(this.SelectionHelper == null)
            {
                this.SelectionHelper = new SelectionHelper(
                this as ISelectorInteraction,
                this.selectionBehavior,
                this.SelectionHelperSelectionChanged);
            }
        }

        /// <summary>
        /// Selection is pushed out only when an items panel exists and that panel is not a Grid.
        /// </summary>
        protected virtual bool CanPerformSelection()
        {
            Panel itemsPanel = this.GetItemsPanel();
            return itemsPanel != null && !(itemsPanel is Grid);
        }

        /// <summary>
        /// During the constructor the helper is still null, so only the field is set. Later calls
        /// also pass the behavior to the helper.
        /// </summary>
        protected void InitializeSelectionBehavior()
        {
            this.selectionBehavior = this.GetSelectionBehavior();

            if (this.selectionHelper != null)
            {
                this.selectionHelper.UpdateSelectionBehavior(this.selectionBehavior);
            }
        }

        /// <summary>
        /// Reuses the current instance when it already has the right type, so switching a mode to
        /// itself keeps the behavior's state. Note that it also assigns the field, not just returns
        /// the value.
        /// </summary>
        protected virtual ISelectionBehavior GetSelectionBehavior()
        {
            if (this.IsReadOnlyInternal)
            {
                if(this.selectionBehavior is ReadOnlySelectionBehavior)
                {
                    return this.selectionBehavior;
                }

                this.selectionBehavior = new ReadOnlySelectionBehavior();
                return this.selectionBehavior;
            }

            switch (this.SelectionMode)
            {
                case SelectionMode.Extended:
                    if(this.selectionBehavior is ExtendedSelectionBehavior)
                    {
                        return this.selectionBehavior;
                    }

                    this.selectionBehavior = new ExtendedSelectionBehavior();
                    break;
                case SelectionMode.Multiple:
                    if(this.selectionBehavior is MultiSelectionBehavior)
                    {
                        return this.selectionBehavior;
                    }

                    this.selectionBehavior = new MultiSelectionBehavior();
                    break;
                case SelectionMode.Single:
                default:
                    if(this.selectionBehavior is SingleSelectionBehavior)
                    {
                        return this.selectionBehavior;
                    }

                    this.selectionBehavior = new SingleSelectionBehavior();
                    break;
            }

            return this.selectionBehavior;
        }

        /// <summary>
        /// Properties are set up before base.EndInit finishes initialization.
        /// </summary>
        public override void EndInit()
        {
            this.InitProperties();
            base.EndInit();
        }

        /// <summary>
        /// The DisplayMemberPath binding is made first so the text retriever is current before the
        /// first push of public selection properties.
        /// </summary>
        private void InitProperties()
        {
            this.BindDisplayMemberPathProperties();
            this.UpdatePublicSelectionProperties();
        }
    }
}
