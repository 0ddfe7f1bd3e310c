using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Telerik.Windows.Controls.Primitives
{
    /// <summary>
    /// A control with a single selected item.
    /// </summary>
    public interface ISelector
    {
        object SelectedItem { get; set; }

        int SelectedIndex { get; set; }

        object SelectedValue { get; set; }
    }

    /// <summary>
    /// A control whose selection may hold several items.
    /// </summary>
    public interface IMultiSelector
    {
        IList SelectedItems { get; }

        SelectionMode SelectionMode { get; set; }
    }

    /// <summary>
    /// A control that selects the item whose text is typed.
    /// </summary>
    public interface IAutocomplete
    {
        string Text { get; set; }

        string TextPath { get; set; }
    }

    /// <summary>
    /// What the selection helper asks of the control that owns it.
    /// </summary>
    public interface ISelectorInteraction
    {
        bool IsDefaultCollectionView { get; }

        bool IsItemSelectable(object item);

        IEnumerable GetItems();

        void MoveCurrentItemInCollectionView(object item);
    }

    /// <summary>
    /// A container that shows whether its item is selected.
    /// </summary>
    public interface ISelectorItem
    {
        bool IsSelected { get; set; }
    }

    /// <summary>
    /// Reads a value (the selected value, the text) of an item.
    /// </summary>
    public interface IValueRetriever
    {
        object GetValue(object item);
    }

    /// <summary>
    /// Finds an item by a value read from it.
    /// </summary>
    public interface IItemSearchControl
    {
        object FindItem(Func<object, bool> predicate, IValueRetriever retriever);
    }

    /// <summary>
    /// Decides how a request to select items changes the selection.
    /// </summary>
    public interface ISelectionBehavior
    {
        /// <summary>
        /// The items to be selected after selecting <paramref name="items"/> on top of <paramref name="current"/>.
        /// </summary>
        IList<object> Select(IList<object> current, IList<object> items);
    }

    /// <summary>
    /// Only one item is selected: the last one requested.
    /// </summary>
    public class SingleSelectionBehavior : ISelectionBehavior
    {
        public virtual IList<object> Select(IList<object> current, IList<object> items)
        {
            return items.Count > 0 ? new List<object> { items[items.Count - 1] } : new List<object>(current);
        }
    }

    /// <summary>
    /// Requested items are added to the selection.
    /// </summary>
    public class MultiSelectionBehavior : ISelectionBehavior
    {
        public virtual IList<object> Select(IList<object> current, IList<object> items)
        {
            return current.Concat(items.Where(item => !current.Contains(item))).ToList();
        }
    }

    public class ExtendedSelectionBehavior : MultiSelectionBehavior
    {
    }

    /// <summary>
    /// The selection of a read-only control: set from code only, one item.
    /// </summary>
    public class ReadOnlySelectionBehavior : SingleSelectionBehavior
    {
    }

    /// <summary>
    /// Holds the selection of an <see cref="ItemsControlSelector"/> and reports its changes.
    /// </summary>
    public class SelectionHelper
    {
        private readonly ISelectorInteraction owner;
        private readonly SelectionChangedEventHandler selectionChanged;
        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private ISelectionBehavior behavior;

        public SelectionHelper(ISelectorInteraction owner, ISelectionBehavior behavior, SelectionChangedEventHandler selectionChanged)
        {
            this.owner = owner;
            this.behavior = behavior;
            this.selectionChanged = selectionChanged;
        }

        internal int ActiveScopes { get; set; }

        public object SelectedItem
        {
            get { return this.selectedItems.FirstOrDefault(); }
        }

        public int SelectedIndex
        {
            get
            {
                object item = this.SelectedItem;
                int index = 0;
                foreach (object candidate in this.owner.GetItems())
                {
                    if (object.Equals(candidate, item))
                    {
                        return item == null ? -1 : index;
                    }
                    index++;
                }
                return -1;
            }
        }

        public IList GetSelectedItems()
        {
            return this.selectedItems;
        }

        public void UpdateSelectionBehavior(ISelectionBehavior selectionBehavior)
        {
            this.behavior = selectionBehavior;
            this.SetSelection(this.behavior.Select(new List<object>(), this.selectedItems.ToList()));
        }

        public void SelectItems(IEnumerable items)
        {
            List<object> selectable = this.Selectable(items);
            if (selectable.Count > 0)
            {
                this.SetSelection(this.behavior.Select(this.selectedItems.ToList(), selectable));
            }
        }

        /// <summary>
        /// Adds the items whatever the behavior (the selection cached before a reset).
        /// </summary>
        public void AddToSelection(IEnumerable<object> items)
        {
            this.SetSelection(this.selectedItems.Concat(this.Selectable(items).Where(item => !this.selectedItems.Contains(item))).ToList());
        }

        /// <summary>
        /// Removes the items; a null among them (no selected item) clears the selection.
        /// </summary>
        public void DeselectItems(IEnumerable items)
        {
            List<object> toRemove = items.Cast<object>().ToList();
            this.SetSelection(toRemove.Contains(null) ? new List<object>() : this.selectedItems.Where(item => !toRemove.Contains(item)).ToList());
        }

        public void ClearSelection()
        {
            this.SetSelection(new List<object>());
        }

        private List<object> Selectable(IEnumerable items)
        {
            List<object> all = this.owner.GetItems().Cast<object>().ToList();
            return items.Cast<object>().Where(item => item != null && all.Contains(item) && this.owner.IsItemSelectable(item)).ToList();
        }

        private void SetSelection(IList<object> newSelection)
        {
            // While the owner writes its public properties back, their handlers must not change
            // the selection again.
            if (this.ActiveScopes > 0)
            {
                return;
            }

            List<object> removed = this.selectedItems.Where(item => !newSelection.Contains(item)).ToList();
            List<object> added = newSelection.Where(item => !this.selectedItems.Contains(item)).ToList();
            if (removed.Count == 0 && added.Count == 0)
            {
                return;
            }

            foreach (object item in removed)
            {
                this.selectedItems.Remove(item);
            }
            foreach (object item in added)
            {
                this.selectedItems.Add(item);
            }

            if (this.selectionChanged != null)
            {
                this.selectionChanged(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
            }
        }
    }

    /// <summary>
    /// Finds an item of an items collection by a value read from it.
    /// </summary>
    public class ItemSearchControl : IItemSearchControl
    {
        private readonly IEnumerable items;

        public ItemSearchControl(IEnumerable items)
        {
            this.items = items;
        }

        public object FindItem(Func<object, bool> predicate, IValueRetriever retriever)
        {
            return this.items.Cast<object>().FirstOrDefault(item => predicate(retriever.GetValue(item)));
        }

        /// <summary>
        /// All items whose value matches, with their indexes.
        /// </summary>
        public IEnumerable<ItemSearchResult> FindItems(Predicate<object> match, IValueRetriever retriever)
        {
            int index = 0;
            foreach (object item in this.items)
            {
                if (match(retriever.GetValue(item)))
                {
                    yield return new ItemSearchResult(item, index);
                }
                index++;
            }
        }
    }

    public sealed class ItemSearchResult
    {
        public ItemSearchResult(object item, int index)
        {
            this.Item = item;
            this.Index = index;
        }

        public object Item { get; private set; }

        public int Index { get; private set; }
    }

    /// <summary>
    /// Reads a value of an item through a binding or a property path; with neither, the value is
    /// the item itself.
    /// </summary>
    public class ValueRetriever : IValueRetriever
    {
        private static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached("Value", typeof(object), typeof(ValueRetriever));

        private readonly string path;
        private readonly Binding binding;

        public ValueRetriever(string path, Binding binding)
        {
            this.path = path;
            this.binding = binding;
        }

        public object GetValue(object item)
        {
            if (item == null || (this.binding == null && string.IsNullOrEmpty(this.path)))
            {
                return item;
            }

            Binding itemBinding = new Binding { Source = item, Mode = BindingMode.OneTime };
            if (this.binding != null)
            {
                itemBinding.Path = this.binding.Path;
                itemBinding.Converter = this.binding.Converter;
                itemBinding.ConverterParameter = this.binding.ConverterParameter;
                itemBinding.ConverterCulture = this.binding.ConverterCulture;
            }
            else
            {
                itemBinding.Path = new PropertyPath(this.path);
            }

            DependencyObject evaluator = new DependencyObject();
            BindingOperations.SetBinding(evaluator, ValueProperty, itemBinding);
            object value = evaluator.GetValue(ValueProperty);
            BindingOperations.ClearBinding(evaluator, ValueProperty);
            return value;
        }
    }

    internal static class SelectorExtensions
    {
        /// <summary>
        /// The container of an item (or the item when it is its own container), if generated.
        /// </summary>
        internal static ISelectorItem ContainerFromItemOrContainer(this ItemsControl itemsControl, object itemOrContainer)
        {
            return (itemsControl.ItemContainerGenerator.ContainerFromItem(itemOrContainer) ?? itemOrContainer) as ISelectorItem;
        }
    }
}

namespace Telerik.Windows.Controls.Internal
{
    using Telerik.Windows.Controls.Primitives;

    /// <summary>
    /// Marks a selection helper as busy writing its owner's properties while the scope is open.
    /// </summary>
    internal sealed class ActiveSelectionScope : IDisposable
    {
        private readonly SelectionHelper helper;

        public ActiveSelectionScope(SelectionHelper helper)
        {
            this.helper = helper;
            this.helper.ActiveScopes++;
        }

        public void Dispose()
        {
            this.helper.ActiveScopes--;
        }
    }
}
