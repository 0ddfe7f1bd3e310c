using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The container generator, items host and alternation of the grid's items controls.
    /// </summary>
    public abstract partial class BaseItemsControl
    {
        public static readonly DependencyProperty AlternationIndexProperty =
            DependencyProperty.RegisterAttached("AlternationIndex", typeof(int), typeof(BaseItemsControl), new PropertyMetadata(0));

        private GridViewItemContainerGenerator itemContainerGenerator;

        public static int GetAlternationIndex(DependencyObject element)
        {
            return (int)element.GetValue(AlternationIndexProperty);
        }

        public static void SetAlternationIndex(DependencyObject element, int value)
        {
            element.SetValue(AlternationIndexProperty, value);
        }

        /// <summary>
        /// Makes the containers of the items: one per row of the flat list in the flat group
        /// render mode, one per item (group or data item) otherwise.
        /// </summary>
        public GridViewItemContainerGenerator ItemContainerGenerator
        {
            get
            {
                if (this.itemContainerGenerator == null)
                {
                    this.RecreateItemContainerGenerator();
                }

                return this.itemContainerGenerator;
            }
        }

        internal IContainerGeneratorInternal ItemContainerGeneratorInternal
        {
            get { return this.ItemContainerGenerator; }
        }

        /// <summary>
        /// The panel of the template that holds the containers.
        /// </summary>
        public Panel ItemsHost { get; internal set; }

        internal GridViewVirtualizingPanel VirtualizingPanel
        {
            get { return this.ItemsHost as GridViewVirtualizingPanel; }
        }

        public bool IsGrouping
        {
            get { return this.Items.GroupDescriptors.Count > 0 && this.Items.IsGrouped; }
        }

        /// <summary>
        /// The items the containers stand for: the grid's items, or a nested group's items.
        /// </summary>
        internal virtual IList EffectiveItems
        {
            get { return this.Items; }
        }

        internal void RecreateItemContainerGenerator()
        {
            if (this.itemContainerGenerator != null)
            {
                ((IContainerGeneratorInternal)this.itemContainerGenerator).Release();
            }

            this.itemContainerGenerator = this.GroupRenderMode == GroupRenderMode.Flat && this is GridViewDataControl
                ? new FlatContainerGenerator((GridViewDataControl)this)
                : new GridViewItemContainerGenerator(this);
        }

        internal DependencyObject CreateContainerForItem(object item)
        {
            return this.IsItemItsOwnContainerOverride(item) ? (DependencyObject)item : this.GetContainerForItemOverride(item);
        }

        internal void PrepareContainer(DependencyObject container, object item)
        {
            if (item is IGroup)
            {
                this.PrepareContainerForGroupItemOverride(container, item);
            }
            else
            {
                this.PrepareContainerForItemOverride(container, item);
            }
        }

        internal void ClearContainer(DependencyObject container, object item)
        {
            if (item is IGroup)
            {
                this.ClearContainerForGroupOverride(container, item);
            }
            else
            {
                this.ClearContainerForItemOverride(container, item);
            }
        }

        protected virtual bool IsItemItsOwnContainerOverride(object item)
        {
            return item is UIElement;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Makes, keeps and releases the containers of an items control's items, and tells the
    /// virtualizing panel where they are by generator positions (an index among the realized
    /// containers and an offset from it).
    /// </summary>
    public partial class GridViewItemContainerGenerator : IItemContainerGenerator, IContainerGeneratorInternal
    {
        private readonly Dictionary<object, DependencyObject> containerByItem = new Dictionary<object, DependencyObject>();
        private readonly Dictionary<DependencyObject, object> itemByContainer = new Dictionary<DependencyObject, object>();
        private INotifyCollectionChanged observedItems;
        private int generationIndex = -1;
        private GeneratorDirection generationDirection;

        internal GridViewItemContainerGenerator(BaseItemsControl owner)
        {
            this.Owner = owner;
            this.Observe(owner.EffectiveItems);
        }

        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;

        internal BaseItemsControl Owner { get; private set; }

        /// <summary>
        /// The items the containers stand for.
        /// </summary>
        public IList Items
        {
            get { return this.Owner.EffectiveItems; }
        }

        /// <summary>
        /// The group level of the items: 0 for the grid's own items, the group row's level + 1
        /// for a nested group's items.
        /// </summary>
        public int Level
        {
            get
            {
                var groupRow = this.Owner as GridViewGroupRow;
                return groupRow != null ? groupRow.Level + 1 : 0;
            }
        }

        /// <summary>
        /// Item indexes of the realized containers, in order.
        /// </summary>
        private List<int> RealizedIndexes
        {
            get { return this.containerByItem.Keys.Select(item => this.Items.IndexOf(item)).Where(i => i >= 0).OrderBy(i => i).ToList(); }
        }

        public virtual DependencyObject ContainerFromItem(object item)
        {
            DependencyObject container;
            return item != null && this.containerByItem.TryGetValue(item, out container) ? container : null;
        }

        public virtual object ItemFromContainer(DependencyObject container)
        {
            object item;
            return container != null && this.itemByContainer.TryGetValue(container, out item) ? item : DependencyProperty.UnsetValue;
        }

        public DependencyObject ContainerFromIndex(int index)
        {
            return index >= 0 && index < this.Items.Count ? this.ContainerFromItem(this.Items[index]) : null;
        }

        public int IndexFromContainer(DependencyObject container)
        {
            object item = this.ItemFromContainer(container);
            return item == DependencyProperty.UnsetValue ? -1 : this.Items.IndexOf(item);
        }

        ItemContainerGenerator IItemContainerGenerator.GetItemContainerGeneratorForPanel(Panel panel)
        {
            return null;
        }

        IDisposable IItemContainerGenerator.StartAt(GeneratorPosition position, GeneratorDirection direction)
        {
            return ((IItemContainerGenerator)this).StartAt(position, direction, false);
        }

        /// <summary>
        /// Generation starts at the item of the position; a realized item there is skipped unless
        /// <paramref name="allowStartAtRealizedItem"/>.
        /// </summary>
        IDisposable IItemContainerGenerator.StartAt(GeneratorPosition position, GeneratorDirection direction, bool allowStartAtRealizedItem)
        {
            int index = ((IItemContainerGenerator)this).IndexFromGeneratorPosition(position);
            if (position.Offset == 0 && position.Index >= 0 && !allowStartAtRealizedItem)
            {
                index += direction == GeneratorDirection.Forward ? 1 : -1;
            }

            this.generationIndex = index;
            this.generationDirection = direction;
            return new GenerationScope(this);
        }

        DependencyObject IItemContainerGenerator.GenerateNext()
        {
            bool isNewlyRealized;
            return ((IItemContainerGenerator)this).GenerateNext(out isNewlyRealized);
        }

        DependencyObject IItemContainerGenerator.GenerateNext(out bool isNewlyRealized)
        {
            isNewlyRealized = false;
            if (this.generationIndex < 0 || this.generationIndex >= this.Items.Count)
            {
                return null;
            }

            object item = this.Items[this.generationIndex];
            this.generationIndex += this.generationDirection == GeneratorDirection.Forward ? 1 : -1;

            DependencyObject container = this.ContainerFromItem(item);
            if (container == null)
            {
                container = this.Owner.CreateContainerForItem(item);
                this.Link(item, container);
                isNewlyRealized = true;
            }

            return container;
        }

        void IItemContainerGenerator.PrepareItemContainer(DependencyObject container)
        {
            object item = this.ItemFromContainer(container);
            if (item != DependencyProperty.UnsetValue)
            {
                this.Owner.PrepareContainer(container, item);
                this.SetAlternationIndex(container, item);
            }
        }

        void IItemContainerGenerator.RemoveAll()
        {
            this.RemoveAll();
        }

        /// <summary>
        /// Releases the realized containers from the position on.
        /// </summary>
        void IItemContainerGenerator.Remove(GeneratorPosition position, int count)
        {
            List<int> realized = this.RealizedIndexes;
            int start = position.Index;
            for (int i = start; i < start + count && i < realized.Count; i++)
            {
                if (i >= 0)
                {
                    this.Unlink(this.Items[realized[i]]);
                }
            }
        }

        /// <summary>
        /// A realized item is at (its index among realized items, 0); any other at (the index
        /// of the last realized item before it, its distance from that item), or (-1, index + 1)
        /// with none before it.
        /// </summary>
        GeneratorPosition IItemContainerGenerator.GeneratorPositionFromIndex(int itemIndex)
        {
            List<int> realized = this.RealizedIndexes;
            int before = realized.FindLastIndex(i => i <= itemIndex);
            if (before < 0)
            {
                return new GeneratorPosition(-1, itemIndex + 1);
            }

            return new GeneratorPosition(before, itemIndex - realized[before]);
        }

        int IItemContainerGenerator.IndexFromGeneratorPosition(GeneratorPosition position)
        {
            if (position.Index < 0)
            {
                return position.Offset - 1;
            }

            List<int> realized = this.RealizedIndexes;
            return position.Index < realized.Count ? realized[position.Index] + position.Offset : this.Items.Count;
        }

        void IContainerGeneratorInternal.Release()
        {
            this.RemoveAll();
            this.Observe(null);
        }

        /// <summary>
        /// Drops every container, so the panel makes them again for the current items.
        /// </summary>
        void IContainerGeneratorInternal.Refresh()
        {
            this.RemoveAll();
            this.OnItemsChanged(new ItemsChangedEventArgs(NotifyCollectionChangedAction.Reset, new GeneratorPosition(-1, 0), 0, 0));
        }

        bool IContainerGeneratorInternal.ContainersAreGenerated
        {
            get { return this.containerByItem.Count > 0 || this.ItemsAreRealizedFlat; }
        }

        /// <summary>
        /// The flat generator keeps its containers by row item.
        /// </summary>
        protected virtual bool ItemsAreRealizedFlat
        {
            get { return false; }
        }

        void IContainerGeneratorInternal.ChangeAlternationCount()
        {
            foreach (var pair in this.itemByContainer.ToList())
            {
                this.SetAlternationIndex(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// The realized containers are prepared again for their items.
        /// </summary>
        internal void ReInitializeContainers()
        {
            foreach (var pair in this.itemByContainer.ToList())
            {
                this.Owner.ClearContainer(pair.Key, pair.Value);
                this.Owner.PrepareContainer(pair.Key, pair.Value);
            }
        }

        protected void Link(object item, DependencyObject container)
        {
            this.containerByItem[item] = container;
            this.itemByContainer[container] = item;
        }

        protected void Unlink(object item)
        {
            DependencyObject container;
            if (item != null && this.containerByItem.TryGetValue(item, out container))
            {
                this.Owner.ClearContainer(container, item);
                this.containerByItem.Remove(item);
                this.itemByContainer.Remove(container);
            }
        }

        private void RemoveAll()
        {
            foreach (object item in this.containerByItem.Keys.ToList())
            {
                this.Unlink(item);
            }
        }

        private void SetAlternationIndex(DependencyObject container, object item)
        {
            int count = this.Owner.AlternationCount;
            BaseItemsControl.SetAlternationIndex(container, count > 0 ? Math.Max(0, this.Items.IndexOf(item)) % count : 0);
        }

        private void Observe(IList items)
        {
            if (this.observedItems != null)
            {
                this.observedItems.CollectionChanged -= this.OnItemsCollectionChanged;
            }

            this.observedItems = items as INotifyCollectionChanged;
            if (this.observedItems != null)
            {
                this.observedItems.CollectionChanged += this.OnItemsCollectionChanged;
            }
        }

        /// <summary>
        /// Containers of removed items are released; the panel hears where items came and went.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var generator = (IItemContainerGenerator)this;
            int removedRealized = 0;
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    if (this.containerByItem.ContainsKey(item))
                    {
                        removedRealized++;
                    }

                    this.Unlink(item);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (object item in this.containerByItem.Keys.Where(i => !this.Items.Contains(i)).ToList())
                {
                    this.Unlink(item);
                }
            }

            int index = e.NewStartingIndex >= 0 ? e.NewStartingIndex : Math.Max(0, e.OldStartingIndex);
            int count = e.NewItems != null ? e.NewItems.Count : (e.OldItems != null ? e.OldItems.Count : 0);
            this.OnItemsChanged(new ItemsChangedEventArgs(e.Action, generator.GeneratorPositionFromIndex(index), count, removedRealized));
        }

        private void OnItemsChanged(ItemsChangedEventArgs args)
        {
            var handler = this.ItemsChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private sealed class GenerationScope : IDisposable
        {
            private GridViewItemContainerGenerator generator;

            public GenerationScope(GridViewItemContainerGenerator generator)
            {
                this.generator = generator;
            }

            public void Dispose()
            {
                if (this.generator != null)
                {
                    this.generator.generationIndex = -1;
                    this.generator = null;
                }
            }
        }
    }

    /// <summary>
    /// The generator of the flat group render mode: containers for the rows of the flat list
    /// (group headers and footers, and items), kept by row item and reused by container type.
    /// </summary>
    internal partial class FlatContainerGenerator
    {
        private readonly List<IVirtualizedContainer> released = new List<IVirtualizedContainer>();
        private readonly Dictionary<Type, Stack<IVirtualizedContainer>> recycled = new Dictionary<Type, Stack<IVirtualizedContainer>>();
        private Rows rows;

        internal FlatContainerGenerator(GridViewDataControl owner)
            : base(owner)
        {
            this.RealizedContainers = new Dictionary<object, IVirtualizedContainer>();
        }

        internal GridViewDataControl Grid
        {
            get { return (GridViewDataControl)this.Owner; }
        }

        /// <summary>
        /// The rows of the flat list, made for the grid's current items and group settings.
        /// </summary>
        internal Rows Rows
        {
            get
            {
                if (this.rows == null)
                {
                    this.rows = new Rows(
                        this.Grid.Items,
                        this.Grid.IsGroupExpanded,
                        this.Grid.ShowGroupFooters,
                        e => ((IContainerGeneratorInternal)this).Refresh(),
                        e => this.ReleaseAllRealizedContainers(),
                        () => this.Grid.NewRow != null && this.Grid.NewRow.Visibility == Visibility.Visible);
                }

                return this.rows;
            }
        }

        internal Dictionary<object, IVirtualizedContainer> RealizedContainers { get; private set; }

        protected override bool ItemsAreRealizedFlat
        {
            get { return this.RealizedContainers.Count > 0; }
        }

        public override DependencyObject ContainerFromItem(object item)
        {
            IVirtualizedContainer container;
            return item != null && this.RealizedContainers.TryGetValue(item, out container) ? container.Container : base.ContainerFromItem(item);
        }

        public override object ItemFromContainer(DependencyObject container)
        {
            var pair = this.RealizedContainers.FirstOrDefault(p => p.Value.Container == container);
            return pair.Value != null ? pair.Key : base.ItemFromContainer(container);
        }

        internal IVirtualizedContainer GetContainerForItem(object item)
        {
            IVirtualizedContainer container;
            return this.RealizedContainers.TryGetValue(item, out container) ? container : null;
        }

        /// <summary>
        /// A released container of the row's kind when there is one, else a new one: a group
        /// header row, a group footer row, or the grid's container for an item.
        /// </summary>
        internal IVirtualizedContainer CreateContainerForItem(object item)
        {
            Type type = this.ContainerTypeFor(item);
            Stack<IVirtualizedContainer> pool;
            IVirtualizedContainer container = this.recycled.TryGetValue(type, out pool) && pool.Count > 0 ? pool.Pop() : null;
            if (container == null)
            {
                var groupRowItem = item as GroupRowItem;
                if (groupRowItem != null)
                {
                    container = groupRowItem.RowType == GroupRowType.GroupHeader ? (IVirtualizedContainer)new GroupHeaderRow() : new GridViewGroupFooterRow();
                }
                else
                {
                    container = (IVirtualizedContainer)this.Grid.GetContainerForItemInternal(item is NullItem ? null : item);
                }
            }

            container.Container.Visibility = Visibility.Visible;
            container.ShouldPrepare = true;
            this.RealizedContainers[item] = container;
            return container;
        }

        internal void ReleaseRealizedContainer(object item)
        {
            IVirtualizedContainer container;
            if (this.RealizedContainers.TryGetValue(item, out container))
            {
                this.RealizedContainers.Remove(item);
                container.Clear(this.Grid);
                this.released.Add(container);
            }
        }

        internal void ReleaseAllRealizedContainers()
        {
            foreach (object item in this.RealizedContainers.Keys.ToList())
            {
                this.ReleaseRealizedContainer(item);
            }
        }

        /// <summary>
        /// Released containers wait, hidden, to be reused; those that must not be reused leave
        /// their panel.
        /// </summary>
        internal void RecycleAllReleasedContainers()
        {
            foreach (IVirtualizedContainer container in this.released)
            {
                if (container.ShouldNotRecycle)
                {
                    var panel = VisualTreeHelper.GetParent(container.Container) as GridViewVirtualizingPanel;
                    if (panel != null)
                    {
                        panel.RemoveInternalChild(container.Container);
                    }

                    continue;
                }

                container.Container.Visibility = Visibility.Collapsed;
                Stack<IVirtualizedContainer> pool;
                if (!this.recycled.TryGetValue(container.ContainerType, out pool))
                {
                    pool = new Stack<IVirtualizedContainer>();
                    this.recycled[container.ContainerType] = pool;
                }

                pool.Push(container);
            }

            this.released.Clear();
        }

        private Type ContainerTypeFor(object item)
        {
            var groupRowItem = item as GroupRowItem;
            if (groupRowItem != null)
            {
                return groupRowItem.RowType == GroupRowType.GroupHeader ? typeof(GroupHeaderRow) : typeof(GridViewGroupFooterRow);
            }

            return typeof(GridViewRow);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Media;

    /// <summary>
    /// A group shown as a row that holds the group's items below its header.
    /// </summary>
    public partial class GridViewGroupRow
    {
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(GridViewGroupRow), new PropertyMetadata(false, (d, e) => ((GridViewGroupRow)d).InvalidateIndexStorage()));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GridViewGroupRow), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderHeightProperty =
            DependencyProperty.Register("HeaderHeight", typeof(double), typeof(GridViewGroupRow), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty IndentBackgroundProperty =
            DependencyProperty.Register("IndentBackground", typeof(Brush), typeof(GridViewGroupRow), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowHeaderAggregatesProperty =
            DependencyProperty.Register("ShowHeaderAggregates", typeof(bool), typeof(GridViewGroupRow), new PropertyMetadata(true));

        /// <summary>
        /// The group the row shows (its data context).
        /// </summary>
        public IGroup Group
        {
            get { return this.DataContext as IGroup; }
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        public double HeaderHeight
        {
            get { return (double)this.GetValue(HeaderHeightProperty); }
            set { this.SetValue(HeaderHeightProperty, value); }
        }

        public Brush IndentBackground
        {
            get { return (Brush)this.GetValue(IndentBackgroundProperty); }
            set { this.SetValue(IndentBackgroundProperty, value); }
        }

        public bool ShowHeaderAggregates
        {
            get { return (bool)this.GetValue(ShowHeaderAggregatesProperty); }
            set { this.SetValue(ShowHeaderAggregatesProperty, value); }
        }

        /// <summary>
        /// 0 for a top-level group.
        /// </summary>
        public int Level
        {
            get { return this.Group != null ? this.Group.Level - 1 : 0; }
        }

        public bool HasItems
        {
            get { return this.EffectiveItems.Count > 0; }
        }

        public Visibility RowIndicatorVisibility
        {
            get { return this.ParentDataControl != null ? this.ParentDataControl.RowIndicatorVisibility : Visibility.Visible; }
        }

        internal GridViewDataControl ParentDataControl { get; set; }

        /// <summary>
        /// The keys of the group and its parents: the same for the group made again by a
        /// refresh, so state kept by it survives.
        /// </summary>
        internal object GroupUniqueKey
        {
            get
            {
                return this.Group == null ? null : string.Join("\u001f", this.Group.ParentsAndSelf().Select(g => string.Format("{0}:{1}", g.Key != null ? g.Key.GetType().FullName : "null", g.Key)).ToArray());
            }
        }

        internal override IList EffectiveItems
        {
            get
            {
                var items = this.ItemsSource as IEnumerable;
                return items as IList ?? (items != null ? items.Cast<object>().ToList() : (IList)new object[0]);
            }
        }

        /// <summary>
        /// The header shows the group's key.
        /// </summary>
        internal void PrepareItemContainer()
        {
            this.Header = this.Group != null ? this.Group.Key : null;
        }

        internal void InvalidateIndexStorage()
        {
            if (this.VirtualizingPanel != null)
            {
                this.VirtualizingPanel.InvalidateIndexStorage();
            }
        }

        /// <summary>
        /// The grid's property changes go on to the rows inside the group.
        /// </summary>
        internal void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            if (this.VirtualizingPanel == null)
            {
                return;
            }

            foreach (UIElement child in this.VirtualizingPanel.Children)
            {
                var row = child as GridViewRowItem;
                var groupRow = child as GridViewGroupRow;
                if (row != null)
                {
                    row.NotifyPropertyChanged(d, propertyName, e, target);
                }
                else if (groupRow != null)
                {
                    groupRow.NotifyPropertyChanged(d, propertyName, e, target);
                }
            }
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#{1}!#", this.IsExpanded, this.Level);
        }

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            ((IContainerGeneratorInternal)this.ItemContainerGenerator).Release();
            this.RecreateItemContainerGenerator();
            this.InvalidateIndexStorage();
        }
    }
}
