namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Represents a base class for all types that can be contained in a RadTimeSpanPicker.
    /// </summary>
    public abstract class TimeSpanComponentBase : Freezable
    {
        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(TimeSpanComponentBase),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the Header dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(string),
            typeof(TimeSpanComponentBase),
            new PropertyMetadata(null, OnHeaderChanged));

        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        protected internal static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem",
            typeof(object),
            typeof(TimeSpanComponentBase),
            new PropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// Stays true until a user sets Header; after that, localization refreshes no longer
        /// overwrite it.
        /// </summary>
        private bool shouldResetDefaultHeader = true;

        /// <summary>
        /// Occurs when the SelectedItem has changed.
        /// </summary>
        protected internal event EventHandler<TimeSpanPicker.TimeSpanComponentSelectedItemChangedEventArgs> SelectedItemChanged;

        /// <summary>
        /// Gets or sets the ItemsSource.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }

            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Header.
        /// </summary>
        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }

            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// Active while the code itself writes Header, so OnHeaderChanged can tell internal writes
        /// from user writes.
        /// </summary>
        internal InternalScope ResetDefaultHeaderScope { get; set; }

        /// <summary>
        /// Gets or sets the SelectedItem.
        /// </summary>
        protected internal object SelectedItem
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
        /// Gets the ticks from an item.
        /// </summary>
        public abstract long GetTicksFromItem(object item);

        /// <summary>
        /// Gets the selected index from the specified TimeSpan.
        /// </summary>
        public virtual int GetSelectedIndexFromTimeSpan(long originalTicks, long ticksLeftAfterSelection)
        {
            // int.MinValue means no index is supplied; derived classes override this to give a
            // real one.
            return int.MinValue;
        }

        internal void ResetDefaultLocalizedHeader()
        {
            if (this.shouldResetDefaultHeader)
            {
                // The scope must wrap the write, otherwise OnHeaderChanged would treat it as a
                // user change and stop later resets.
                using (this.ResetDefaultHeaderScope = new InternalScope())
                {
                    this.SetCurrentValue(HeaderProperty, this.GetDefaultHeader());
                }
            }
        }

        internal virtual string GetDefaultHeader()
        {
            return this.Header;
        }

        /// <summary>
        /// Picks the item whose ticks match exactly, else the nearest smaller item, else null when
        /// ticks lie below every item. Requires a non-null, non-empty ItemsSource: null throws in
        /// OfType, and empty throws when the last item is indexed.
        /// </summary>
        internal object ChooseSelectedItemForComponent(long ticks)
        {
            ////getting all items in a list
            var allItemsList = this.ItemsSource.OfType<object>();

            ////trying to find exact item(days, hours etc.) for the current ticks
            var matchedItem = allItemsList.FirstOrDefault(i => this.GetTicksFromItem(i) == ticks);

            // Item ticks come from GetTicksFromItem, so items that fail to parse count as 0 ticks.
            if (matchedItem != null)
            {
                return matchedItem;
            }

            ////if there is not exact match then a closest lesser(or the last ) matching time is choosen
            var allItemsListWithTicks = allItemsList.OrderBy(i => this.GetTicksFromItem(i)).ToList();
            // Searches the sorted list, so this finds the smallest item larger than ticks. With
            // items 0, 10, 20 and ticks 15 it finds 20, and 10 is returned below.
            var firstComponentByTicks = allItemsListWithTicks.FirstOrDefault(i => this.GetTicksFromItem(i) > ticks);

            ////firstComponentByTicks referes to the first big tick than the given time, so when there is no next (what should be the current) then the lsat component is selected
            if (firstComponentByTicks == null)
            {
                var last = allItemsListWithTicks[allItemsListWithTicks.Count() - 1];
                return last;
            }
            ////the current time is less than the first component from the collection
            if (allItemsListWithTicks.First() == firstComponentByTicks)
            {
                // Ticks are below the smallest item, so no item can represent them.
                return null;
            }
            ////beacause firstComponentByTicks is greater than then the current, we need a lesser general component 
            return allItemsListWithTicks.ElementAt(allItemsListWithTicks.IndexOf(firstComponentByTicks) - 1);
        }

        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var component = d as TimeSpanComponentBase;

            if (component != null)
            {
                // Only writes made outside an active reset scope count as user headers.
                if (component.ResetDefaultHeaderScope == null || !component.ResetDefaultHeaderScope.IsActive)
                {
                    component.shouldResetDefaultHeader = false;
                }
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The component variable is used without a null check, unlike OnHeaderChanged.
            var component = d as TimeSpanComponentBase;

            // Propperty Changed called with the same value when making nonlocal changes - we need to filter these calls
            if (e.NewValue != e.OldValue && component.SelectedItemChanged != null)
            {
                // Fires only when the reference differs; boxed decimals with equal values but
                // different instances still raise the event.
                component.SelectedItemChanged(component, new TimeSpanPicker.TimeSpanComponentSelectedItemChangedEventArgs(e.OldValue, e.NewValue));
            }
        }
    }
}
