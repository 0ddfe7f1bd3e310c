/*
 * Shows a RadLayoutControl's items as a tree and offers two drag sources: fixed templates for new
 * items, and items removed from the layout. When LayoutControl is set, the view subscribes to the
 * layout's container-prepared and selection events, and each container-prepared event rebuilds the
 * tree. The tree is a fresh set of proxy nodes that point at the real elements through
 * OriginalItem. Selection is kept in step both ways: picking a tree node selects its element in
 * the layout, and a layout selection selects the matching node by its Path. Drags start from tree
 * or list items whose DataContext is a proxy, and a completed drop either refreshes the template
 * entry or removes the restored item from DeletedItems.
 */
namespace Telerik.Windows.Controls.LayoutControl
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Telerik.Windows.DragDrop;

    /// <summary>
    /// Represents the actual view in <see cref="LayoutControlToolBox"/>.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlToolBoxView : Control, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="LayoutControl"/> property.
        /// </summary>
        public static readonly DependencyProperty LayoutControlProperty;

        /// <summary>
        /// Identifies the <see cref="TrackDeletedItems"/> property.
        /// </summary>
        public static readonly DependencyProperty TrackDeletedItemsProperty;

        /// <summary>
        /// The PART_StructureTree template part. It is null until a template containing it is
        /// applied, and every method that populates the tree checks for that.
        /// </summary>
        private RadTreeView structureTree;

        /// <summary>
        /// Initializes static members of the <see cref="LayoutControlToolBoxView"/> class.
        /// </summary>
        static LayoutControlToolBoxView()
        {
            LayoutControlProperty = DependencyProperty.Register("LayoutControl", typeof(RadLayoutControl), typeof(LayoutControlToolBoxView), new PropertyMetadata(null, OnLayoutControlChanged));
            TrackDeletedItemsProperty = DependencyProperty.Register("TrackDeletedItems", typeof(bool), typeof(LayoutControlToolBoxView), new PropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlToolBoxView), new FrameworkPropertyMetadata(typeof(LayoutControlToolBoxView)));
            // These are static DragDropManager settings. Setting them here makes any pointer
            // movement start a drag, for every element and not just this view, once this type is
            // first used.
            DragDropManager.MinimumVerticalDragDistance = 0;
            DragDropManager.MinimumHorizontalDragDistance = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutControlToolBoxView"/> class.
        /// </summary>
        public LayoutControlToolBoxView()
        {
            // Each view gets its own template items, because the default items hold live element
            // instances that are dragged into the layout.
            this.NewItems = PopulateDefaultItems();
            this.DeletedItems = new ObservableCollection<LayoutControlHierarchicalNodeProxy>();
            // The drag handlers are attached on Loaded and never removed, so a view that is loaded
            // again registers them again.
            this.Loaded += new RoutedEventHandler(this.LayoutControlToolBoxView_Loaded);
        }

        /// <summary>
        /// Gets or sets the LayoutControl property.
        /// </summary>
        public RadLayoutControl LayoutControl
        {
            get
            {
                return (RadLayoutControl)this.GetValue(LayoutControlProperty);
            }
            set
            {
                this.SetValue(LayoutControlProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to track deleted items.
        /// </summary>
        public bool TrackDeletedItems
        {
            get
            {
                return (bool)this.GetValue(TrackDeletedItemsProperty);
            }
            set
            {
                this.SetValue(TrackDeletedItemsProperty, value);
            }
        }

        /// <summary>
        /// Gets the deleted layout items model.
        /// </summary>
        public ObservableCollection<LayoutControlHierarchicalNodeProxy> DeletedItems { get; private set; }

        /// <summary>
        /// Gets the new layout items model.
        /// </summary>
        public ObservableCollection<LayoutControlHierarchicalNodeProxy> NewItems { get; private set; }

        /// <summary>
        /// Looks up the structure tree in the template and populates it when the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches from the previous tree so re-templating does not leave the old tree driving
            // layout selection.
            if (this.structureTree != null)
            {
                this.structureTree.SelectionChanged -= this.StructureTree_SelectionChanged;
            }

            this.structureTree = this.GetTemplateChild("PART_StructureTree") as RadTreeView;

            if (this.structureTree != null)
            {
                this.structureTree.SelectionChanged += this.StructureTree_SelectionChanged;
                // Sets "Id" as the text search path only when the template did not set one, so a
                // path chosen in XAML wins.
                if (string.IsNullOrEmpty(Telerik.Windows.Controls.TextSearch.GetTextPath(this.structureTree)))
                {
                    Telerik.Windows.Controls.TextSearch.SetTextPath(this.structureTree, "Id");
                }

                // Builds the tree now if LayoutControl is already set. Otherwise
                // OnLayoutControlChanged builds it later.
                this.PopulateStructureTree();
            }
        }

        /// <summary>
        /// Resets the theme of the control.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlToolBoxView));
        }

        /// <summary>Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event and applies the default style key.</summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlToolBoxView));
        }

        /// <summary>
        /// Builds the four drag templates: group, expander group, tab group and splitter. Each
        /// OriginalItem is a real element that becomes part of the layout when dropped.
        /// OnDropCompleted then swaps in a copy so the same template can be dragged again.
        /// </summary>
        private static ObservableCollection<LayoutControlHierarchicalNodeProxy> PopulateDefaultItems()
        {
            var items = new ObservableCollection<LayoutControlHierarchicalNodeProxy>();
            items.Add(new LayoutControlHierarchicalNodeProxy
            {
                Header = "Group",
                OriginalItemType = typeof(LayoutControlGroup),
                OriginalItem = new LayoutControlGroup()
            });

            items.Add(new LayoutControlHierarchicalNodeProxy
            {
                Header = "Expander Group",
                OriginalItemType = typeof(LayoutControlExpanderGroup),
                OriginalItem = new LayoutControlExpanderGroup { Header = "Expander Group" }
            });

            // The tab group is prebuilt with one tab whose content is an empty group, so a dropped
            // tab group already has an area to drop into.
            var tabGroup = new LayoutControlTabGroup();
            tabGroup.Items.Add(new LayoutControlTabGroupItem { Content = new LayoutControlGroup() });
            items.Add(new LayoutControlHierarchicalNodeProxy
            {
                Header = "Tab Group",
                OriginalItemType = typeof(LayoutControlTabGroup),
                OriginalItem = tabGroup
            });

            items.Add(new LayoutControlHierarchicalNodeProxy
            {
                Header = "Splitter",
                OriginalItemType = typeof(LayoutControlSplitter),
                OriginalItem = new LayoutControlSplitter()
            });

            return items;
        }

        private static void OnLayoutControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as LayoutControlToolBoxView;
            if (e.OldValue != null)
            {
                // Releases the old layout's handlers so it no longer rebuilds this view's tree or
                // changes its selection.
                item.UnSubscribeToLayoutControlEvents(e.OldValue as RadLayoutControl);
            }

            if (e.NewValue != null)
            {
                item.SubscribeToLayoutControlEvents();
                // Without a template the tree cannot be built yet. OnApplyTemplate builds it once
                // the part exists.
                if (item.structureTree != null)
                {
                    item.PopulateStructureTree();
                }
            }
        }

        /// <summary>
        /// Chooses a tree label by taking the first non-null value in this order: header, content,
        /// expander header, Name, type name. Example: a ContentControl whose Content is "Address"
        /// and which has no header gets "Address". An unnamed LayoutControlSplitter gets
        /// "LayoutControlSplitter".
        /// </summary>
        private static string GenerateItemHeader(object item)
        {
            var frameworkElement = item as FrameworkElement;
            if (frameworkElement == null)
            {
                return item.ToString();
            }

            // HeaderedContentControl is also a ContentControl, so checking it first lets a header
            // win over content.
            var headeredContent = frameworkElement as HeaderedContentControl;
            if (headeredContent != null && headeredContent.Header != null)
            {
                return headeredContent.Header.ToString();
            }

            var contentControl = frameworkElement as ContentControl;
            if (contentControl != null && contentControl.Content != null)
            {
                return contentControl.Content.ToString();
            }

            var expanderGroup = frameworkElement as LayoutControlExpanderGroup;
            if (expanderGroup != null && expanderGroup.Header != null)
            {
                return expanderGroup.Header.ToString();
            }

            // An empty Name is treated as missing, so the label falls back to the type name.
            if (!string.IsNullOrEmpty(frameworkElement.Name))
            {
                return frameworkElement.Name;
            }

            return item.GetType().Name;
        }

        /// <summary>
        /// Searches the proxy tree depth-first and compares OriginalItem by reference. It returns
        /// the first match, or null when nothing matches.
        /// </summary>
        private LayoutControlHierarchicalNodeProxy GetModelByOriginalItem(IEnumerable<LayoutControlHierarchicalNodeProxy> items, object originalItem)
        {
            foreach (var item in items)
            {
                if (item.OriginalItem == originalItem)
                {
                    return item;
                }

                var result = this.GetModelByOriginalItem(item.Items, originalItem);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        private void LayoutControlToolBoxView_Loaded(object sender, RoutedEventArgs e)
        {
            DragDropManager.AddDragInitializeHandler(this, this.OnDragInitialized);
            DragDropManager.AddDragDropCompletedHandler(this, this.OnDropCompleted);
        }

        /// <summary>
        /// Runs when a drag that started in this view finishes.
        /// </summary>
        private void OnDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // A drop that was refused or cancelled leaves both NewItems and DeletedItems
            // unchanged.
            if (e.Effects == DragDropEffects.None)
            {
                return;
            }

            var model = DragDropPayloadManager.GetDataFromObject(e.Data, typeof(LayoutControlHierarchicalNodeProxy)) as LayoutControlHierarchicalNodeProxy;
            if (model != null)
            {
                // Membership in NewItems separates a template drag from a drag of a restored
                // deleted item.
                var index = this.NewItems.IndexOf(model);
                if (index != -1)
                {
                    // if the item belongs to the "New" group then replace its original item
                    // with a new copy so that users can drag it again
                    var pristineItem = XamlWriter.Save(model.OriginalItem);
                    model.OriginalItem = XamlReader.Parse(pristineItem);
                }
                else
                {
                    // if the item belongs to the "Deleted" group then remove it from the list
                    this.DeletedItems.Remove(model);
                }
            }
        }

        private void OnDragInitialized(object sender, DragInitializeEventArgs e)
        {
            // Hit-tests under the mouse and climbs to the nearest tree item or, failing that, list
            // box item. Both the tree and the new and deleted lists can start a drag.
            var mousePosition = Mouse.GetPosition(this);
            var element = this.InputHitTest(mousePosition) as FrameworkElement;
            var draggedItem = element.ParentOfType<RadTreeViewItem>() ?? (FrameworkElement)element.ParentOfType<RadListBoxItem>();

            // Only proxy-backed items can be dragged. Anything else under the mouse cancels the
            // drag.
            if (draggedItem == null || !(draggedItem.DataContext is LayoutControlHierarchicalNodeProxy))
            {
                e.Cancel = true;
                return;
            }

            // The drop is offered only as a move, so OnDropCompleted sees either Move or None.
            e.AllowedEffects = DragDropEffects.Move;

            var dragVisual = new LayoutControlDragVisual();
            dragVisual.BorderThickness = new Thickness(0);
            dragVisual.SetContextItem(draggedItem);
            e.DragVisual = dragVisual;
            // The drag payload is the proxy itself, which OnDropCompleted reads back as a
            // LayoutControlHierarchicalNodeProxy.
            e.Data = draggedItem.DataContext;

            // The offset is the dragged item's top-left corner in view coordinates, so the drag
            // visual starts aligned with the item. Example: mouse at (120, 80) in the view and
            // (20, 10) inside the item gives an offset of (100, 70).
            var offset = Mouse.GetPosition(draggedItem);
            e.DragVisualOffset = new Point(mousePosition.X - offset.X, mousePosition.Y - offset.Y);
        }

        private void StructureTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected node is used, and its element becomes the layout's
            // selection.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && this.LayoutControl != null)
            {
                this.LayoutControl.SelectedItem = (e.AddedItems[0] as LayoutControlHierarchicalNodeProxy).OriginalItem;
            }
        }

        private void UnSubscribeToLayoutControlEvents(RadLayoutControl layoutControl)
        {
            if (layoutControl == null)
            {
                return;
            }

            // Passes a new delegate instance because delegates that share the same target and
            // method compare equal, so the handler added in SubscribeToLayoutControlEvents is
            // still removed.
            layoutControl.RemoveHandler(RadLayoutControl.ChildContainerPreparedEvent, new RoutedEventHandler(this.LayoutControlPanelVisualChildChanged));
            layoutControl.SelectionChanged -= this.LayoutControl_SelectionChanged;
        }

        private void SubscribeToLayoutControlEvents()
        {
            // handledEventsToo is true so the tree is rebuilt even when another handler has
            // already marked the event as handled.
            this.LayoutControl.AddHandler(RadLayoutControl.ChildContainerPreparedEvent, new RoutedEventHandler(this.LayoutControlPanelVisualChildChanged), true);
            this.LayoutControl.SelectionChanged += this.LayoutControl_SelectionChanged;
        }

        private void LayoutControl_SelectionChanged(object sender, LayoutControlSelectionChangedEventArgs e)
        {
            var oldElement = e.OldItem as FrameworkElement;

            // An element that loses selection and has no parent is treated as deleted. When
            // tracking is on, a proxy for it is added to DeletedItems so it can be dragged back
            // in.
            if (this.TrackDeletedItems && oldElement != null && oldElement.Parent == null)
            {
                var model = new LayoutControlHierarchicalNodeProxy();
                model.OriginalItem = oldElement;
                model.OriginalItemType = oldElement.GetType();
                model.Header = GenerateItemHeader(oldElement);
                this.DeletedItems.Add(model);

                if (this.structureTree != null)
                {
                    this.PopulateStructureTree();
                }
            }

            // The tree selection is synced only while the tree is in the visual tree, for example
            // while the popup window is open.
            if (this.structureTree != null && VisualTreeHelper.GetParent(this.structureTree) != null)
            {
                var collection = this.structureTree.ItemsSource as ObservableCollection<LayoutControlHierarchicalNodeProxy>;
                // Looks up the proxy that wraps the newly selected element and selects it through
                // its Path. If the element is not in the tree, nothing changes.
                var item = this.GetModelByOriginalItem(collection, e.NewItem);
                if (item != null)
                {
                    this.structureTree.SelectItemByPath(item.Path, this.structureTree.PathSeparator);
                }
            }
        }

        private void LayoutControlPanelVisualChildChanged(object sender, RoutedEventArgs e)
        {
            if (this.structureTree != null)
            {
                this.PopulateStructureTree();
            }
        }

        /// <summary>
        /// Rebuilds the whole proxy tree from LayoutControl.Items each time and replaces
        /// ItemsSource, instead of updating the existing nodes.
        /// </summary>
        private void PopulateStructureTree()
        {
            if (this.LayoutControl == null)
            {
                return;
            }

            var root = new LayoutControlHierarchicalNodeProxy();
            // Gives the tree the same theme as the layout control it describes.
            StyleManager.SetThemeFromParent(this.structureTree, this.LayoutControl);

            this.GenerateItemsRecursivelly(this.LayoutControl.Items, root, true);

            this.structureTree.ItemsSource = root.Items;
        }

        /// <summary>
        /// Builds one proxy per item under root and recurses into groups and into tab items whose
        /// content is a group. Other elements become leaf nodes.
        /// </summary>
        private void GenerateItemsRecursivelly(System.Collections.IEnumerable collection, LayoutControlHierarchicalNodeProxy root, bool isRoot = false)
        {
            foreach (var item in collection)
            {
                var entry = new LayoutControlHierarchicalNodeProxy();
                entry.Header = GenerateItemHeader(item);
                entry.OriginalItem = item;
                entry.OriginalItemType = item.GetType();

                // Top-level entries skip the separator, so their Path starts with their own Id.
                // Nested entries get the parent Path, the tree's separator, then their own Id.
                var pathSeparator = isRoot ? string.Empty : this.structureTree.PathSeparator;
                // The Id is the new proxy's hash code as a string. The same value is the node's
                // text search key and its part of every descendant's Path.
                entry.Id = entry.GetHashCode().ToString();
                entry.Path = root.Path + pathSeparator + entry.Id;

                var group = item as LayoutControlGroupBase;
                if (group != null)
                {
                    this.GenerateItemsRecursivelly(group.Items, entry);
                }
                else
                {
                    var tabItem = item as LayoutControlTabGroupItem;
                    if (tabItem != null && tabItem.Content is LayoutControlGroupBase)
                    {
                        this.GenerateItemsRecursivelly(((LayoutControlGroupBase)tabItem.Content).Items, entry);
                    }
                }

                // Children are filled in before the entry is added, so each node is complete when
                // it joins its parent.
                root.Items.Add(entry);
            }
        }
    }
}
