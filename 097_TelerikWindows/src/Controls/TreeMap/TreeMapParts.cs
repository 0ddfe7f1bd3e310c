using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Controls.TreeMap
{
    /// <summary>
    /// A rectangle of a tree map; the items of a hierarchy hold their children's rectangles.
    /// Clicking it toggles its selection through the tree map.
    /// </summary>
    public class RadTreeMapItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadTreeMapItem), new PropertyMetadata(false, OnIsSelectedChanged));

        public static readonly DependencyProperty IsHoveredProperty =
            DependencyProperty.Register("IsHovered", typeof(bool), typeof(RadTreeMapItem), new PropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public bool IsHovered
        {
            get { return (bool)this.GetValue(IsHoveredProperty); }
            set { this.SetValue(IsHoveredProperty, value); }
        }

        /// <summary>
        /// Set while a click changes the selection.
        /// </summary>
        internal bool IsSelectedFromUI { get; private set; }

        /// <summary>
        /// The rectangles of the item's children.
        /// </summary>
        internal IEnumerable<RadTreeMapItem> GetChildren()
        {
            return this.Items.Cast<object>().Select(item => item as RadTreeMapItem ?? this.ItemContainerGenerator.ContainerFromItem(item) as RadTreeMapItem).Where(child => child != null).ToList();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeMapItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeMapItem();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (e.Handled)
            {
                return;
            }

            this.IsSelectedFromUI = true;
            try
            {
                this.IsSelected = !this.IsSelected;
            }
            finally
            {
                this.IsSelectedFromUI = false;
            }

            e.Handled = true;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (RadTreeMapItem)d;
            RadTreeMapBase treeMap = item.ParentOfType<RadTreeMapBase>();
            if (treeMap != null)
            {
                treeMap.ChangeSelection(item.DataContext, item, (bool)e.NewValue);
            }
        }
    }

    /// <summary>
    /// How a tree map lays its rectangles out (the tree map only holds and lists strategies).
    /// </summary>
    public abstract class LayoutStrategyBase
    {
    }

    /// <summary>
    /// A mapping from data items to how their rectangles look (the tree map only holds the mappings).
    /// </summary>
    public abstract class ObjectMappingBase
    {
    }

    /// <summary>
    /// Picks the mapping of a data item (the tree map only holds the current selector).
    /// </summary>
    public class DataMappingSelector
    {
    }

    /// <summary>
    /// What a tree map knows of one data item: its tool tip, the tool tip's template and
    /// whether it shows one.
    /// </summary>
    public class TreeMapData
    {
        public object ToolTip { get; set; }

        public DataTemplate ToolTipTemplate { get; set; }

        public bool ToolTipAvailable { get; set; }
    }

    internal static class TreeMapExtensions
    {
        /// <summary>
        /// Gives the first element when there is one; <paramref name="first"/> is left as it is otherwise.
        /// </summary>
        public static bool TryGetFirstElement(this IEnumerable source, ref object first)
        {
            IEnumerator enumerator = source.GetEnumerator();
            if (enumerator.MoveNext())
            {
                first = enumerator.Current;
                return true;
            }

            return false;
        }
    }

    internal static class DataHelper
    {
        /// <summary>
        /// A function that reads the value at the property path of an item of the type.
        /// </summary>
        public static Func<object, object> CreateExpressionGetter(Type itemType, string propertyPath)
        {
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc(ExpressionBuilderFactory.MemberAccess(itemType, null, propertyPath).CreateLambdaExpression());
        }
    }

    public delegate void SelectionChangedRoutedEventHandler(object sender, SelectionChangedRoutedEventArgs e);

    /// <summary>
    /// The items a selection change adds and removes, and the item it was made for; a handler of
    /// the preview may cancel the change.
    /// </summary>
    public class SelectionChangedRoutedEventArgs : RadRoutedEventArgs
    {
        public SelectionChangedRoutedEventArgs(RoutedEvent routedEvent, object item, IList addedItems, IList removedItems)
            : base(routedEvent)
        {
            this.Item = item;
            this.AddedItems = addedItems;
            this.RemovedItems = removedItems;
        }

        public object Item { get; private set; }

        public IList AddedItems { get; private set; }

        public IList RemovedItems { get; private set; }

        public bool Cancel { get; set; }
    }
}
