using System;
using System.Collections.Generic;
using System.Linq;
using Expression = System.Linq.Expressions.Expression;
using ParameterExpression = System.Linq.Expressions.ParameterExpression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Shows its items side by side in a carousel panel, one item at a time on top. An item is selected by a click on
    /// its card; the selection is raised as SelectionChanged. Items that fail one of the FilterDescriptors get no card.
    /// The Left and Right keys bring the previous or next card to the top.
    /// </summary>
    public class RadCarousel : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadCarousel), new PropertyMetadata(null, OnSelectedItemChanged));

        private readonly FilterDescriptorCollection filterDescriptors = new FilterDescriptorCollection();
        private readonly ReflectionSettings reflectionSettings = new ReflectionSettings();
        private ItemsControl itemsControl;

        public RadCarousel()
        {
            this.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(RadCarouselPanel)));
            this.Focusable = true;
            this.filterDescriptors.CollectionChanged += (sender, e) => this.ApplyFilters();
            this.Loaded += (sender, e) => this.itemsControl = this;
        }

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public FilterDescriptorCollection FilterDescriptors
        {
            get { return this.filterDescriptors; }
        }

        public ReflectionSettings ReflectionSettings
        {
            get { return this.reflectionSettings; }
        }

        /// <summary>
        /// The items control that holds the cards; null until the carousel has loaded.
        /// </summary>
        public ItemsControl ItemsControl
        {
            get { return this.itemsControl; }
        }

        public RadCarouselPanel FindCarouselPanel()
        {
            RadCarouselPanel panel = null;
            if (this.Items.Count > 0)
            {
                var container = this.ItemContainerGenerator.ContainerFromIndex(0) as FrameworkElement;
                if (container != null)
                {
                    panel = System.Windows.Media.VisualTreeHelper.GetParent(container) as RadCarouselPanel;
                }
            }
            return panel ?? this.FindChildByType<RadCarouselPanel>();
        }

        public void BringDataItemIntoView(object dataItem)
        {
            var container = this.ItemContainerGenerator.ContainerFromItem(dataItem) as CarouselItem;
            RadCarouselPanel panel = this.FindCarouselPanel();
            if (container != null && panel != null)
            {
                panel.TopContainer = container;
                container.BringIntoView();
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CarouselItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CarouselItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = (CarouselItem)element;
            container.Owner = this;
            container.IsSelected = object.Equals(item, this.SelectedItem);
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            this.ApplyFilters();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                RadCarouselPanel panel = this.FindCarouselPanel();
                if (panel != null)
                {
                    panel.MoveTop(e.Key == Key.Right ? 1 : -1);
                    e.Handled = true;
                }
            }
        }

        private void ApplyFilters()
        {
            if (this.filterDescriptors.Count == 0)
            {
                this.Items.Filter = null;
                return;
            }

            this.Items.Filter = item => item != null && this.filterDescriptors.All(descriptor => Passes(descriptor, item));
        }

        private static bool Passes(IFilterDescriptor descriptor, object item)
        {
            ParameterExpression parameter = Expression.Parameter(item.GetType(), "item");
            Expression body = descriptor.CreateFilterExpression(parameter);
            return Expression.Lambda(body, parameter).Compile().DynamicInvoke(item) as bool? == true;
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carousel = (RadCarousel)d;
            foreach (object item in carousel.Items)
            {
                var container = carousel.ItemContainerGenerator.ContainerFromItem(item) as CarouselItem;
                if (container != null)
                {
                    container.IsSelected = object.Equals(item, e.NewValue);
                }
            }

            var args = new SelectionChangeEventArgs();
            if (e.NewValue != null)
            {
                args.AddedItems.Add(e.NewValue);
            }
            EventHandler<SelectionChangeEventArgs> handler = carousel.SelectionChanged;
            if (handler != null)
            {
                handler(carousel, args);
            }
        }
    }

    /// <summary>
    /// A card of the carousel: shows its item; a click selects it.
    /// </summary>
    public class CarouselItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(CarouselItem), new PropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        internal RadCarousel Owner { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (this.Owner != null)
            {
                this.Owner.SelectedItem = this.Owner.ItemContainerGenerator.ItemFromContainer(this);
                this.Owner.Focus();
            }
        }
    }

    /// <summary>
    /// Lays the cards out in a row and keeps one of them on top (the first, until another is brought there).
    /// </summary>
    public class RadCarouselPanel : StackPanel
    {
        public static readonly RoutedEvent TopContainerChangedEvent =
            EventManager.RegisterRoutedEvent("TopContainerChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadCarouselPanel));

        private UIElement topContainer;

        public RadCarouselPanel()
        {
            this.Orientation = Orientation.Horizontal;
        }

        public event RoutedEventHandler TopContainerChanged
        {
            add { this.AddHandler(TopContainerChangedEvent, value); }
            remove { this.RemoveHandler(TopContainerChangedEvent, value); }
        }

        public UIElement TopContainer
        {
            get { return this.topContainer ?? (this.InternalChildren.Count > 0 ? this.InternalChildren[0] : null); }
            set
            {
                if (this.topContainer != value)
                {
                    this.topContainer = value;
                    if (value != null)
                    {
                        Panel.SetZIndex(value, this.InternalChildren.Count);
                    }
                    this.RaiseEvent(new RoutedEventArgs(TopContainerChangedEvent, this));
                }
            }
        }

        /// <summary>
        /// Brings the card that lies the given number of places after (or, negative, before) the top one to the top;
        /// past either end nothing changes.
        /// </summary>
        internal void MoveTop(int offset)
        {
            UIElement top = this.TopContainer;
            if (top == null)
            {
                return;
            }
            int index = this.InternalChildren.IndexOf(top) + offset;
            if (index >= 0 && index < this.InternalChildren.Count)
            {
                UIElement next = this.InternalChildren[index];
                if (top != next)
                {
                    Panel.SetZIndex(top, 0);
                }
                this.TopContainer = next;
                var element = next as FrameworkElement;
                if (element != null)
                {
                    element.BringIntoView();
                }
            }
        }
    }

    /// <summary>
    /// The carousel's settings of the mirror image under its cards (shown or not, how far below them); this plain
    /// carousel keeps them and draws no mirror image.
    /// </summary>
    public class ReflectionSettings
    {
        public ReflectionSettings()
        {
            this.Visibility = Visibility.Collapsed;
        }

        public Visibility Visibility { get; set; }

        public double OffsetY { get; set; }
    }
}
