/*
 * Keeps three collections of a RadTreeListView (selected items, filter descriptors and sort
 * descriptors) in two-way sync with collections bound to this behavior. OnAttached hooks the
 * grid-side change events, and each dependency property's change callback hooks the bound
 * collection's change event. When either side changes, its handler unhooks both sides of that
 * pair, copies the changed side over the other with Transfer, and then hooks both sides again.
 * This stops the copy's own Clear and Add calls from firing the opposite handler and echoing the
 * change back.
 */
namespace ArtOfTest.WebAii.Design.UI {
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows;
    using Telerik.Windows.Controls;
    using System.Windows.Interactivity;
    using Telerik.Windows.Data;
    
    public class TreeListViewBehavior : Behavior<RadTreeListView> {
        
        /// <summary>
        /// Shorthand for the attached control, which is null until the behavior is attached.
        /// </summary>
        private RadTreeListView TreeView {
            get {
                return AssociatedObject;
            }
        }
        
        /// <summary>
        /// Only the grid side is hooked here; the bound side is hooked by the property-changed
        /// callbacks, which can run before or after attachment.
        /// </summary>
        protected override void OnAttached() {
            base.OnAttached();

            TreeView.SortDescriptors.CollectionChanged += GridSortDescriptors_CollectionChanged;
            TreeView.FilterDescriptors.CollectionChanged += GridFilterDescriptors_CollectionChanged;
            TreeView.SelectedItems.CollectionChanged += GridSelectedItems_CollectionChanged;
        }
        
        public static readonly DependencyProperty SelectedItemsProperty = 
            DependencyProperty.Register("SelectedItems", typeof(INotifyCollectionChanged), 
            typeof(TreeListViewBehavior), new PropertyMetadata(OnSelectedItemsPropertyChanged));
        
        public INotifyCollectionChanged SelectedItems {
            get {
                return ((INotifyCollectionChanged)(GetValue(SelectedItemsProperty)));
            }
            set {
                SetValue(SelectedItemsProperty, value);
            }
        }
        
        /// <summary>
        /// Hooks the new collection's change event so bound-side edits reach the grid. A null
        /// value, or one that does not raise collection changes, is ignored.
        /// </summary>
        private static void OnSelectedItemsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            INotifyCollectionChanged collection = (args.NewValue as INotifyCollectionChanged);
            if ((collection != null)) {
                collection.CollectionChanged += ((TreeListViewBehavior)(target)).ContextSelectedItems_CollectionChanged;
            }
        }
        
        /// <summary>
        /// Bound side changed, so the grid's selection is replaced. If the bound collection is not
        /// an IList, the cast yields null and Transfer does nothing.
        /// </summary>
        private void ContextSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Unhooking first matters: the Clear and Add calls inside Transfer raise the grid's
            // CollectionChanged, which would otherwise call GridSelectedItems_CollectionChanged
            // and copy straight back.
            UnsubscribeFromSelectedItemsEvents();
            Transfer((SelectedItems as IList), TreeView.SelectedItems);
            SubscribeToSelectedItemsEvents();
        }
        
        /// <summary>
        /// Grid selection changed, so the bound collection is rewritten to match it, under the same
        /// unhook and rehook guard.
        /// </summary>
        private void GridSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UnsubscribeFromSelectedItemsEvents();
            Transfer(TreeView.SelectedItems, (SelectedItems as IList));
            SubscribeToSelectedItemsEvents();
        }
        
        /// <summary>
        /// Each handler removes one subscription per side and this adds one back, so the number of
        /// subscriptions per side stays the same across a sync.
        /// </summary>
        private void SubscribeToSelectedItemsEvents() {
            TreeView.SelectedItems.CollectionChanged += GridSelectedItems_CollectionChanged;
            if ((SelectedItems != null)) {
                SelectedItems.CollectionChanged += ContextSelectedItems_CollectionChanged;
            }
        }
        
        private void UnsubscribeFromSelectedItemsEvents() {
            TreeView.SelectedItems.CollectionChanged -= GridSelectedItems_CollectionChanged;
            if ((SelectedItems != null)) {
                SelectedItems.CollectionChanged -= ContextSelectedItems_CollectionChanged;
            }
        }
        
        public static readonly DependencyProperty FilterDescriptorsProperty = 
            DependencyProperty.Register("FilterDescriptors", typeof(INotifyCollectionChanged), 
            typeof(TreeListViewBehavior), new PropertyMetadata(OnFilterDescriptorsPropertyChanged));
        
        public INotifyCollectionChanged FilterDescriptors {
            get {
                return ((INotifyCollectionChanged)(GetValue(FilterDescriptorsProperty)));
            }
            set {
                SetValue(FilterDescriptorsProperty, value);
            }
        }
        
        /// <summary>
        /// Same pattern as the selection callback, for filter descriptors.
        /// </summary>
        private static void OnFilterDescriptorsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            INotifyCollectionChanged collection = (args.NewValue as INotifyCollectionChanged);
            if ((collection != null)) {
                collection.CollectionChanged += ((TreeListViewBehavior)(target)).ContextFilterDescriptors_CollectionChanged;
            }
        }
        
        private void ContextFilterDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UnsubscribeFromFilterEvents();
            // The bound value is cast to FilterDescriptorCollection; any other collection type
            // gives null, and no copy takes place.
            Transfer((FilterDescriptors as FilterDescriptorCollection), TreeView.FilterDescriptors);
            SubscribeToFilterEvents();
        }
        
        private void GridFilterDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UnsubscribeFromFilterEvents();
            Transfer(TreeView.FilterDescriptors, (FilterDescriptors as FilterDescriptorCollection));
            SubscribeToFilterEvents();
        }
        
        private void SubscribeToFilterEvents() {
            TreeView.FilterDescriptors.CollectionChanged += GridFilterDescriptors_CollectionChanged;
            if ((FilterDescriptors != null)) {
                FilterDescriptors.CollectionChanged += ContextFilterDescriptors_CollectionChanged;
            }
        }
        
        private void UnsubscribeFromFilterEvents() {
            TreeView.FilterDescriptors.CollectionChanged -= GridFilterDescriptors_CollectionChanged;
            if ((FilterDescriptors != null)) {
                FilterDescriptors.CollectionChanged -= ContextFilterDescriptors_CollectionChanged;
            }
        }
        
        public static readonly DependencyProperty SortDescriptorsProperty = 
            DependencyProperty.Register("SortDescriptors", typeof(INotifyCollectionChanged), 
            typeof(TreeListViewBehavior), new PropertyMetadata(OnSortDescriptorsPropertyChanged));
        
        public INotifyCollectionChanged SortDescriptors {
            get {
                return ((INotifyCollectionChanged)(GetValue(SortDescriptorsProperty)));
            }
            set {
                SetValue(SortDescriptorsProperty, value);
            }
        }
        
        /// <summary>
        /// Same pattern again, for sort descriptors, with the bound value expected to be a
        /// SortDescriptorCollection.
        /// </summary>
        private static void OnSortDescriptorsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            INotifyCollectionChanged collection = (args.NewValue as INotifyCollectionChanged);
            if ((collection != null)) {
                collection.CollectionChanged += ((TreeListViewBehavior)(target)).ContextSortDescriptors_CollectionChanged;
            }
        }
        
        private void ContextSortDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UnsubscribeFromEvents();
            Transfer((SortDescriptors as SortDescriptorCollection), TreeView.SortDescriptors);
            SubscribeToEvents();
        }
        
        private void GridSortDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            UnsubscribeFromEvents();
            Transfer(TreeView.SortDescriptors, (SortDescriptors as SortDescriptorCollection));
            SubscribeToEvents();
        }
        
        /// <summary>
        /// Despite the generic name, this and UnsubscribeFromEvents cover only the sort descriptor
        /// pair.
        /// </summary>
        private void SubscribeToEvents() {
            TreeView.SortDescriptors.CollectionChanged += GridSortDescriptors_CollectionChanged;
            if ((SortDescriptors != null)) {
                SortDescriptors.CollectionChanged += ContextSortDescriptors_CollectionChanged;
            }
        }
        
        private void UnsubscribeFromEvents() {
            TreeView.SortDescriptors.CollectionChanged -= GridSortDescriptors_CollectionChanged;
            if ((SortDescriptors != null)) {
                SortDescriptors.CollectionChanged -= ContextSortDescriptors_CollectionChanged;
            }
        }
        
        /// <summary>
        /// Replaces the whole contents of target with source, in source order. For example, grid
        /// sorts [A, B] and bound sorts [A] end as [A, B] on both sides after a grid-side change.
        /// </summary>
        private void Transfer(IList source, IList target) {
            if (TreeView.Dispatcher.CheckAccess()) {
                // The null check runs only on the UI thread; an off-thread call first marshals
                // itself there.
                if (((source == null) || (target == null))) {
                    return;
                }
                target.Clear();
                foreach (var descriptor in source) {
                    target.Add(descriptor);
                }
            }
            else {
                // Invoke is synchronous, so the caller's rehook runs only after the copy has
                // finished on the UI thread.
                TreeView.Dispatcher.Invoke(new System.Action<IList, IList>(this.Transfer), source, target);
            }
        }
    }
}
