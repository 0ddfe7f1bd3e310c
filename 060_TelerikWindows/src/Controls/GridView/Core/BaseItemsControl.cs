using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public abstract partial class BaseItemsControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(BaseItemsControl), new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        public static readonly DependencyProperty AlternationCountProperty =
            DependencyProperty.Register("AlternationCount", typeof(int), typeof(BaseItemsControl), new PropertyMetadata(0, OnAlternationCountPropertyChanged));

        public static readonly DependencyProperty CanUserSelectProperty =
            DependencyProperty.Register("CanUserSelect", typeof(bool), typeof(BaseItemsControl), new PropertyMetadata(true, OnCanUserSelectPropertyChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(BaseItemsControl), new PropertyMetadata(null, OnSelectedItemPropertyChanged));

        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(object), typeof(BaseItemsControl), new PropertyMetadata(null, OnCurrentItemPropertyChanged));

        public static readonly DependencyProperty IsSynchronizedWithCurrentItemProperty =
            DependencyProperty.Register("IsSynchronizedWithCurrentItem", typeof(bool?), typeof(BaseItemsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty AutoExpandGroupsProperty =
            DependencyProperty.Register("AutoExpandGroups", typeof(bool), typeof(BaseItemsControl), new PropertyMetadata(false));

        public static readonly DependencyProperty GroupRenderModeProperty =
            DependencyProperty.Register("GroupRenderMode", typeof(GroupRenderMode), typeof(BaseItemsControl), new PropertyMetadata(GroupRenderMode.Nested, OnGroupRenderModePropertyChanged));

        private DataItemCollection items;

        protected BaseItemsControl()
        {
            this.InitializeSelection();
        }

        /// <summary>
        /// The view of the items the control shows: made on first read, over ItemsSource.
        /// </summary>
        public DataItemCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = this.CreateItems();
                    this.items.CollectionChanged += this.OnItemsCollectionChanged;
                    this.items.PropertyChanged += this.OnItemsPropertyChanged;
                }

                return this.items;
            }
        }

        /// <summary>
        /// The source of the items: a sequence, or a data set or table (whose rows are read).
        /// </summary>
        public object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public int AlternationCount
        {
            get { return (int)this.GetValue(AlternationCountProperty); }
            set { this.SetValue(AlternationCountProperty, value); }
        }

        public bool CanUserSelect
        {
            get { return (bool)this.GetValue(CanUserSelectProperty); }
            set { this.SetValue(CanUserSelectProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public object CurrentItem
        {
            get { return this.GetValue(CurrentItemProperty); }
            set { this.SetValue(CurrentItemProperty, value); }
        }

        public bool? IsSynchronizedWithCurrentItem
        {
            get { return (bool?)this.GetValue(IsSynchronizedWithCurrentItemProperty); }
            set { this.SetValue(IsSynchronizedWithCurrentItemProperty, value); }
        }

        public bool AutoExpandGroups
        {
            get { return (bool)this.GetValue(AutoExpandGroupsProperty); }
            set { this.SetValue(AutoExpandGroupsProperty, value); }
        }

        public GroupRenderMode GroupRenderMode
        {
            get { return (GroupRenderMode)this.GetValue(GroupRenderModeProperty); }
            set { this.SetValue(GroupRenderModeProperty, value); }
        }

        /// <summary>
        /// The items an items host lays out: the items of the control that generates for it.
        /// </summary>
        /// <summary>
        /// The items an items control's containers stand for; an empty list for anything else.
        /// </summary>
        internal static IList GetEffectiveItems(DependencyObject itemsControl)
        {
            BaseItemsControl owner = itemsControl as BaseItemsControl;
            return owner != null ? owner.EffectiveItems ?? new object[0] : new object[0];
        }

        protected virtual DataItemCollection CreateItems()
        {
            return new DataItemCollection();
        }

        protected virtual DependencyObject GetContainerForItemOverride(object item)
        {
            return new ContentPresenter();
        }

        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            FrameworkElement container = element as FrameworkElement;
            if (container != null && !(item is UIElement))
            {
                container.DataContext = item;
            }
        }

        protected virtual void ClearContainerForItemOverride(DependencyObject element, object item)
        {
        }

        protected virtual void PrepareContainerForGroupItemOverride(DependencyObject element, object item)
        {
        }

        protected virtual void ClearContainerForGroupOverride(DependencyObject element, object item)
        {
        }

        internal virtual object GetItemAssotiatedWithContainer(RadRowItem container)
        {
            return container != null ? container.Item : null;
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            this.Items.SetSource(newValue as IEnumerable);
        }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnItemsChanged(e);
        }

        protected virtual void OnItemsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected virtual void OnAlternationCountChanged(int oldAlternationCount, int newAlternationCount)
        {
        }

        protected virtual void OnCanUserSelectChanged(bool oldValue, bool newValue)
        {
        }

        protected virtual void OnSelectedItemChanged(object oldItem, object newItem)
        {
        }

        protected virtual void OnCurrentItemChanged()
        {
        }

        protected virtual void OnGroupRenderModeChanged()
        {
        }

        protected virtual void InitializeSelection()
        {
        }

        protected virtual void SetIsSelected(object item, bool isSelected)
        {
        }

        protected virtual void SetIsCurrent(object item, bool isCurrent)
        {
        }

        /// <summary>
        /// Raised when the selection of the control changes.
        /// </summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        protected virtual void RaiseSelectionChangedEvent(SelectionChangeEventArgs args)
        {
            EventHandler<SelectionChangeEventArgs> handler = this.SelectionChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnItemsSourceChanged(e.OldValue, e.NewValue);
        }

        private static void OnAlternationCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnAlternationCountChanged((int)e.OldValue, (int)e.NewValue);
        }

        private static void OnCanUserSelectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnCanUserSelectChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnSelectedItemChanged(e.OldValue, e.NewValue);
        }

        private static void OnCurrentItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnCurrentItemChanged();
        }

        private static void OnGroupRenderModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseItemsControl)d).OnGroupRenderModeChanged();
        }
    }
}

namespace Telerik.Windows.Controls
{
    public abstract partial class BaseItemsControl
    {
        private TableDefinition tableDefinition;

        /// <summary>
        /// The definition of what the control shows and of its child levels; made on first read.
        /// </summary>
        public TableDefinition TableDefinition
        {
            get
            {
                if (this.tableDefinition == null)
                {
                    this.tableDefinition = this.CreateTableDefinition();
                    this.tableDefinition.Owner = this;
                }

                return this.tableDefinition;
            }
        }

        protected internal virtual TableDefinition CreateTableDefinition()
        {
            return new TableDefinition();
        }
    }
}
