/*
 * Mirrors a collection bound through the attached SelectedItemsSource property into a RadListBox's
 * SelectedItems. When the property changes, the static Behaviors table supplies one instance per
 * list box, the source's contents replace the selection, and that instance's handler is attached
 * to the source's CollectionChanged event. Later changes to the source reach the selection through
 * that handler, which finds its list box by scanning the table for itself. Each copy runs between
 * an unsubscribe and a resubscribe of the handler, with the list box's IsInternallySyncing flag
 * raised meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Behaviors
{
        public sealed class ListBoxSelectedItemsBehavior
    {
        /// <summary>
        /// Defaults to null; any change, including a change back to null, runs
        /// OnSelectedItemsSourcePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsSourceProperty =
            DependencyProperty.RegisterAttached("SelectedItemsSource", typeof(IEnumerable), typeof(ListBoxSelectedItemsBehavior), new FrameworkPropertyMetadata(null, OnSelectedItemsSourcePropertyChanged));

        /// <summary>
        /// Maps weak references to list boxes onto their behavior instances; WeakReference keys
        /// compare by reference, so lookups scan Keys for a matching Target rather than building a
        /// new reference.
        /// </summary>
        internal static Dictionary<WeakReference, ListBoxSelectedItemsBehavior> Behaviors { get; set; }

        static ListBoxSelectedItemsBehavior()
        {
            ListBoxSelectedItemsBehavior.Behaviors = new Dictionary<WeakReference, ListBoxSelectedItemsBehavior>();
        }

        private ListBoxSelectedItemsBehavior()
        {
        }

        public static IEnumerable GetSelectedItemsSource(DependencyObject obj)
        {
            return (IEnumerable)obj.GetValue(SelectedItemsSourceProperty);
        }

        public static void SetSelectedItemsSource(DependencyObject obj, IEnumerable value)
        {
            obj.SetValue(SelectedItemsSourceProperty, value);
        }

        private static void OnSelectedItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadListBox listBoxControl = d as RadListBox;

            // Reuses the existing key if one targets this list box, because a new WeakReference
            // would never equal the stored key.
            WeakReference refListBoxControl = ListBoxSelectedItemsBehavior.Behaviors.Keys.FirstOrDefault(r => r.Target == listBoxControl);
            ListBoxSelectedItemsBehavior behaviorInstance = null;
            if (refListBoxControl == null)
            {
                refListBoxControl = new WeakReference(listBoxControl);
            }

            Behaviors.TryGetValue(refListBoxControl, out behaviorInstance);
            if (behaviorInstance == null)
            {
                behaviorInstance = new ListBoxSelectedItemsBehavior();
                Behaviors.Add(refListBoxControl, behaviorInstance);
            }


            // Detaches from the previous source first, so it no longer drives this list box's
            // selection.
            INotifyCollectionChanged oldCollection = e.OldValue as INotifyCollectionChanged;
            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= behaviorInstance.OnSelectedItemsCollectionChanged;
            }

            if (listBoxControl != null)
            {
                var newCollection = GetSelectedItemsSource(listBoxControl) as INotifyCollectionChanged;
                if (newCollection != null)
                {
                    // Unless the list box allows it, a source whose items differ in type from
                    // ItemsSource is rejected: the property is reset to null, which re-enters this
                    // callback and takes the else branch below, clearing the selection and
                    // dropping the table entry.
                    if (listBoxControl.ItemsSource != null && !listBoxControl.IsDifferentTypeSelectedItemsSourceAllowed)
                    {
                        var containSameTypeCollections = CollectionTypeComparerHelper.ContainSameTypeItems(listBoxControl.ItemsSource,
                                                                                                            GetSelectedItemsSource(listBoxControl));

                        if (!containSameTypeCollections)
                        {
                            SetSelectedItemsSource(listBoxControl, null);
                            return;
                        }
                    }

                    // Unsubscribing before the copy keeps the handler from being attached twice
                    // once it is resubscribed below.
                    UnsubscribeFromCollectionChangedEvent(listBoxControl);
                    listBoxControl.IsInternallySyncing = true;

                    // The source's items replace the whole selection.
                    ListBoxSelectedItemsBehavior.Transfer(newCollection as IList, listBoxControl.SelectedItems);

                    // In single selection mode, the resulting selection is copied back into a
                    // non-empty source, so both collections end up holding the same items.
                    if (listBoxControl.SelectionMode == SelectionMode.Single && (newCollection as IList).Count > 0)
                    {
                        ListBoxSelectedItemsBehavior.Transfer(listBoxControl.SelectedItems, newCollection as IList);
                    }

                    listBoxControl.IsInternallySyncing = false;
                    SubscribeToCollectionChangedEvent(listBoxControl);
                }
                else
                {
                    // A null source, or one that doesn't raise CollectionChanged, ends syncing:
                    // the table entry is removed and the selection cleared.
                    ListBoxSelectedItemsBehavior.Behaviors.Remove(refListBoxControl);
                    listBoxControl.SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// Applies a change in the source collection to the list box's selection. The list box is
        /// found through the table entry whose value is this instance; if the entry is gone or its
        /// list box has been collected, the event is ignored.
        /// </summary>
        private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            KeyValuePair<WeakReference, ListBoxSelectedItemsBehavior> behaviorPairKVP = ListBoxSelectedItemsBehavior.Behaviors.FirstOrDefault(b => b.Value == this);
            RadListBox listBoxControl = null;
            if (behaviorPairKVP.Key != null)
            {
                listBoxControl = behaviorPairKVP.Key.Target as RadListBox;
            }

            if (listBoxControl != null)
            {
                UnsubscribeFromCollectionChangedEvent(listBoxControl);

                IList addedItems = args.NewItems;
                IList removedItems = args.OldItems;
                // Add, Remove and Replace carry item lists and are applied item by item; Move, and
                // Reset, which carries neither list, fall through to a full copy. For example,
                // adding X to the source queues the addition of X to the selection.
                if ((addedItems != null || removedItems != null) && args.Action != NotifyCollectionChangedAction.Move)
                {
                    Transfer(addedItems, removedItems, listBoxControl.SelectedItems);
                }
                else
                {
                    IEnumerable selectedItemsSource = GetSelectedItemsSource(listBoxControl);
                    if (selectedItemsSource != null)
                    {
                        listBoxControl.IsInternallySyncing = true;
                        // Selection-changed notifications are suppressed during the full copy, on
                        // top of the syncing flag.
                        listBoxControl.ShouldSuppressSelectionChangedEvent = true;
                        Transfer(selectedItemsSource as IList, listBoxControl.SelectedItems);
                        listBoxControl.IsInternallySyncing = false;
                        listBoxControl.ShouldSuppressSelectionChangedEvent = false;
                    }
                }

                SubscribeToCollectionChangedEvent(listBoxControl);
            }
        }

        /// <summary>
        /// Attaches the list box's behavior instance to its current source; nothing happens when
        /// the source is null, has no table entry or doesn't raise CollectionChanged.
        /// </summary>
        internal static void SubscribeToCollectionChangedEvent(RadListBox listBoxControl)
        {
            IEnumerable selectedItemsSource = GetSelectedItemsSource(listBoxControl);
            if (selectedItemsSource != null)
            {
                WeakReference refListBoxControl = ListBoxSelectedItemsBehavior.Behaviors.Keys.FirstOrDefault(r => r.Target == listBoxControl);
                ListBoxSelectedItemsBehavior behaviorInstance = null;
                if (refListBoxControl != null)
                {
                    Behaviors.TryGetValue(refListBoxControl, out behaviorInstance);
                }

                if (behaviorInstance != null)
                {
                    INotifyCollectionChanged selectedItemsCollection = selectedItemsSource as INotifyCollectionChanged;

                    if (selectedItemsCollection != null)
                    {
                        selectedItemsCollection.CollectionChanged += behaviorInstance.OnSelectedItemsCollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of SubscribeToCollectionChangedEvent, removing the same handler from the
        /// current source.
        /// </summary>
        internal static void UnsubscribeFromCollectionChangedEvent(RadListBox listBoxControl)
        {
            IEnumerable selectedItemsSource = GetSelectedItemsSource(listBoxControl);
            if (selectedItemsSource != null)
            {
                WeakReference refListBoxControl = ListBoxSelectedItemsBehavior.Behaviors.Keys.FirstOrDefault(r => r.Target == listBoxControl);
                ListBoxSelectedItemsBehavior behaviorInstance;
                Behaviors.TryGetValue(refListBoxControl, out behaviorInstance);
                if (behaviorInstance != null)
                {
                    INotifyCollectionChanged selectedItemsCollection = selectedItemsSource as INotifyCollectionChanged;

                    if (selectedItemsCollection != null)
                    {
                        selectedItemsCollection.CollectionChanged -= behaviorInstance.OnSelectedItemsCollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Applies added and removed items to targetCollection. An add is queued only if the item
        /// is absent and a remove only if it is present, with the check made at queue time. Each
        /// change is posted to the current thread's dispatcher, so it runs after the caller
        /// returns, for example after the handler has resubscribed.
        /// </summary>
        internal static void Transfer(IList addedItems, IList removedItems, IList targetCollection)
        {
            if (addedItems != null)
            {
                foreach (var item in addedItems)
                {
                    if (!targetCollection.Contains(item))
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            targetCollection.Add(item);
                        }));
                    }
                }
            }

            if (removedItems != null)
            {
                foreach (var item in removedItems)
                {
                    if (targetCollection.Contains(item))
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            targetCollection.Remove(item);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces target's contents with source's; a null on either side leaves target untouched.
        /// </summary>
        private static void Transfer(IList source, IList target)
        {
            if (source == null || target == null)
            {
                return;
            }

            target.Clear();

            // The items are copied into a list first, so the loop doesn't enumerate source while
            // additions to target run.
            foreach (var item in source.OfType<object>().ToList())
            {
                target.Add(item);
            }
        }
    }
}
