using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Base of the suite's data-bound items controls: items source, its view, containers, current
    /// and selected item.
    /// </summary>
    public abstract partial class BaseItemsControl : Control
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Makes and keeps the row containers of a grid's items.
    /// </summary>
    public partial class GridViewItemContainerGenerator
    {
    }

    /// <summary>
    /// The generator of the flat group render mode: rows of items, group headers and footers in one
    /// list.
    /// </summary>
    internal partial class FlatContainerGenerator : GridViewItemContainerGenerator
    {
    }

    /// <summary>
    /// Base of the grid's virtualizing panels.
    /// </summary>
    public abstract partial class GridViewBaseVirtualizingPanel : VirtualizingPanel
    {
        /// <summary>
        /// The items control whose containers the panel holds.
        /// </summary>
        internal BaseItemsControl ItemsControl
        {
            get
            {
                var owner = this.TemplatedParent as BaseItemsControl;
                DependencyObject parent = this;
                while (owner == null && parent != null)
                {
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                    owner = parent as BaseItemsControl;
                }

                return owner;
            }
        }

        internal void RemoveInternalChild(UIElement child)
        {
            this.RemoveInternalChildRange(this.InternalChildren.IndexOf(child), 1);
        }
    }

    public partial class GridViewScrollViewer : ScrollViewer
    {
    }

    public partial class ScrollPositionIndicator : ContentControl
    {
    }


    public partial class DetailsPresenter : ContentControl
    {
    }

    /// <summary>
    /// Holds the template, data context and visibility of details shown outside the rows, and
    /// passes the presenter's reports to the grid.
    /// </summary>
    internal partial class DetailsProvider : IDetailsProvider
    {
        private readonly Action<FrameworkElement> loading;
        private readonly Action<FrameworkElement> unloading;
        private readonly Func<Visibility?, bool> visibilityChanging;
        private readonly Action<FrameworkElement> visibilityChanged;
        private DataTemplate template;
        private Visibility visibility;
        private object dataContext;

        public DetailsProvider(DataTemplate template, Visibility visibility, object dataContext, bool isEnabled, Action<FrameworkElement> loading, Action<FrameworkElement> unloading, Func<Visibility?, bool> visibilityChanging, Action<FrameworkElement> visibilityChanged)
        {
            this.template = template;
            this.visibility = visibility;
            this.dataContext = dataContext;
            this.IsEnabled = isEnabled;
            this.loading = loading;
            this.unloading = unloading;
            this.visibilityChanging = visibilityChanging;
            this.visibilityChanged = visibilityChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsEnabled { get; set; }

        public DataTemplate Template
        {
            get { return this.template; }
            set { this.SetField(ref this.template, value, "Template"); }
        }

        public object DataContext
        {
            get { return this.dataContext; }
            set { this.SetField(ref this.dataContext, value, "DataContext"); }
        }

        public Visibility Visibility
        {
            get { return this.visibility; }
            set { this.SetField(ref this.visibility, value, "Visibility"); }
        }

        public void OnDetailsLoading(FrameworkElement detailsElement)
        {
            if (this.loading != null)
            {
                this.loading(detailsElement);
            }
        }

        public void OnDetailsUnloading(FrameworkElement detailsElement)
        {
            if (this.unloading != null)
            {
                this.unloading(detailsElement);
            }
        }

        /// <summary>
        /// False when the grid cancels the change.
        /// </summary>
        public bool OnVisibilityChanging(Visibility? newVisibility)
        {
            return this.visibilityChanging == null || this.visibilityChanging(newVisibility);
        }

        public void OnVisibilityChanged(FrameworkElement detailsElement)
        {
            if (this.visibilityChanged != null)
            {
                this.visibilityChanged(detailsElement);
            }
        }

        private void SetField<T>(ref T field, T value, string propertyName)
        {
            if (!object.Equals(field, value))
            {
                field = value;
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }

    /// <summary>
    /// The size and viewport a child is measured with.
    /// </summary>
    internal partial class MeasureData
    {
        public MeasureData(Size availableSize, Rect viewport)
        {
            this.AvailableSize = availableSize;
            this.Viewport = viewport;
        }

        public Size AvailableSize { get; set; }

        public Rect Viewport { get; set; }
    }

    /// <summary>
    /// Values kept per data item (expanded state, heights) while containers come and go.
    /// </summary>
    internal partial class ItemAttachedStorage
    {
        private readonly Dictionary<object, Dictionary<DependencyProperty, object>> values = new Dictionary<object, Dictionary<DependencyProperty, object>>();

        /// <summary>
        /// Keeps the container's local value of the property for its item, or forgets the kept
        /// one when the container has none.
        /// </summary>
        public void StoreValue(DependencyObject container, DependencyProperty property, object item)
        {
            if (item == null)
            {
                return;
            }

            object value = container.ReadLocalValue(property);
            if (value == DependencyProperty.UnsetValue)
            {
                this.ClearValue(item, property);
            }
            else
            {
                this.SetValue(item, property, value);
            }
        }

        public void SetValue(object item, DependencyProperty property, object value)
        {
            Dictionary<DependencyProperty, object> itemValues;
            if (!this.values.TryGetValue(item, out itemValues))
            {
                itemValues = new Dictionary<DependencyProperty, object>();
                this.values[item] = itemValues;
            }

            itemValues[property] = value;
        }

        public bool TryGetValue(object item, DependencyProperty property, out object value)
        {
            Dictionary<DependencyProperty, object> itemValues;
            value = null;
            return item != null && this.values.TryGetValue(item, out itemValues) && itemValues.TryGetValue(property, out value);
        }

        public void ClearValue(object item, DependencyProperty property)
        {
            Dictionary<DependencyProperty, object> itemValues;
            if (item != null && this.values.TryGetValue(item, out itemValues))
            {
                itemValues.Remove(property);
                if (itemValues.Count == 0)
                {
                    this.values.Remove(item);
                }
            }
        }

        public void ClearItem(object item)
        {
            if (item != null)
            {
                this.values.Remove(item);
            }
        }

        public void Clear()
        {
            this.values.Clear();
        }
    }

    internal partial class ItemDataCellPresenterHeightStorage
    {
    }

    public class ItemsChangedEventArgs : EventArgs
    {
        public ItemsChangedEventArgs(NotifyCollectionChangedAction action, GeneratorPosition position, int itemCount, int itemUICount)
        {
            this.Action = action;
            this.Position = position;
            this.ItemCount = itemCount;
            this.ItemUICount = itemUICount;
        }

        public NotifyCollectionChangedAction Action { get; private set; }

        public GeneratorPosition Position { get; private set; }

        public GeneratorPosition OldPosition { get; set; }

        public int ItemCount { get; private set; }

        public int ItemUICount { get; private set; }
    }

    public class CleanUpVirtualizedItemEventArgs : RoutedEventArgs
    {
        public CleanUpVirtualizedItemEventArgs(object value, UIElement element)
        {
            this.Value = value;
            this.UIElement = element;
        }

        public object Value { get; private set; }

        public UIElement UIElement { get; private set; }

        public bool Cancel { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public abstract partial class GridViewBaseVirtualizingPanel
    {
        /// <summary>
        /// Scrolls so that the item at the index is realized and shown.
        /// </summary>
        protected internal new abstract void BringIndexIntoView(int index);
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public abstract partial class GridViewBaseVirtualizingPanel
    {
        /// <summary>
        /// Starts listening to the generator of the items control the panel hosts.
        /// </summary>
        internal abstract void SubscribeToGeneratorEvents();

        internal abstract void UnsubscribeFromGeneratorEvents();
    }
}
