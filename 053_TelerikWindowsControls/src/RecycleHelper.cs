/*
 * Virtualizes time-ruler item containers over a list of time ranges. PrepareItems works out the
 * index window for a visible date range, recycles containers outside it, and fills only the
 * indices the previous window did not cover. Recycled containers stay in the panel with Index -1,
 * and FullyRecycleContainers also collapses them. New containers are created and added to the
 * panel only when both recycled lists are empty. Reset recycles everything and forgets the window,
 * so the next PrepareItems fills every index.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    internal class RecycleHelper<T> where T : TimeRulerItemBase, new()
    {
        private List<ITimeRange> data;
        private UIElementCollection items;
        private bool isGroupedByDate;
        private Action<T> prepareItemContainer;
        private Func<T> createItemContainer;
        private IList<T> recycledItems = new List<T>();
        private IList<T> fullyRecycledItems = new List<T>();
        /// <summary>
        /// With -1 for both bounds, every index from 0 up fails the skip test in PrepareItems, so
        /// every index in the first window gets prepared.
        /// </summary>
        private int previousFirstIndex = -1;
        private int previousLastIndex = -1;

        public RecycleHelper(UIElementCollection items, List<ITimeRange> data, Orientation orientation, bool isGroupedByDate, Action<T> prepareItemContainer, Func<T> createItemContainer)
        {
            this.items = items;
            this.data = data;
            this.Orientation = orientation;
            this.isGroupedByDate = isGroupedByDate;
            this.prepareItemContainer = prepareItemContainer;
            this.createItemContainer = createItemContainer;
        }

        public Orientation Orientation { get; set; }

        public List<ITimeRange> Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        /// <summary>
        /// Example, not grouped by date: GetIndex gives 4 for the start and 9 for the end. If
        /// data[4] starts after startDate, the window becomes 3..9. With a previous window of
        /// 5..12, containers at 10..12 are recycled and only indices 3 and 4 are prepared; 5..9
        /// keep their containers.
        /// </summary>
        public void PrepareItems(IValuesContainer indexTree, DateTime startDate, DateTime endDate)
        {
            // An empty index tree returns at once, leaving the containers and the remembered
            // window unchanged.
            if (indexTree.Count == 0)
            {
                return;
            }

            int firstIndex;
            int lastIndex;
            if (this.isGroupedByDate)
            {
                firstIndex = indexTree.GetIndex(startDate.Ticks);
                // When grouped by date and the range crosses a date boundary, the window runs to
                // the last data item instead of the end date's index.
                if (endDate.Date != startDate.Date)
                {
                    lastIndex = this.data.Count - 1;
                }
                else
                {
                    lastIndex = indexTree.GetIndex(endDate.Ticks);
                }
            }
            else
            {
                firstIndex = indexTree.GetIndex(startDate.Ticks);
                lastIndex = indexTree.GetIndex(endDate.Ticks);
            }

            // Steps back one item when the found item starts after startDate, so the item that
            // began earlier and covers startDate is included. Math.Max keeps the index from
            // dropping below 0.
            if (this.data[firstIndex].DateTime > startDate)
            {
                firstIndex--;
            }

            firstIndex = Math.Max(0, firstIndex);

            // Containers for which IndexIsBetween(firstIndex, lastIndex) is false are recycled
            // before filling, so they are available for reuse in the loop below.
            this.RecycleItems(item => !item.IndexIsBetween(firstIndex, lastIndex));

            for (int index = firstIndex; index <= lastIndex; index++)
            {
                // Indices inside the previous window are skipped on the assumption that their
                // containers still hold them.
                if (index < this.previousFirstIndex || index > this.previousLastIndex)
                {
                    this.PrepareItem(index);
                }
            }

            this.previousFirstIndex = firstIndex;
            this.previousLastIndex = lastIndex;
        }

        /// <summary>
        /// Clearing the remembered window to -1 makes the next PrepareItems prepare every index
        /// again.
        /// </summary>
        public void Reset()
        {
            this.RecycleItems(item => true);
            this.previousFirstIndex = -1;
            this.previousLastIndex = -1;
        }

        /// <summary>
        /// The collapsed containers stay in the panel's children; they are only hidden.
        /// </summary>
        public void FullyRecycleContainers()
        {
            for (int i = 0; i < this.recycledItems.Count; i++)
            {
                T container = this.recycledItems[i];
                container.Visibility = Visibility.Collapsed;
                this.fullyRecycledItems.Add(container);
            }

            this.recycledItems.Clear();
        }

        public void Recycle(T item)
        {
            this.recycledItems.Add(item);
            // Index -1 marks the container as free until PrepareItem assigns a new index.
            item.Index = -1;
        }

        /// <summary>
        /// Reuse order: visible recycled containers first, then collapsed ones made visible again,
        /// and only then a newly created container.
        /// </summary>
        private void PrepareItem(int index)
        {
            T container;
            if (this.recycledItems.Count > 0)
            {
                container = this.GetRecycledItem(this.recycledItems);
            }
            else if (this.fullyRecycledItems.Count > 0)
            {
                container = this.GetRecycledItem(this.fullyRecycledItems);
                container.Visibility = Visibility.Visible;
            }
            else
            {
                container = this.createItemContainer();
                // Only new containers are added to the panel, because reused ones are already in
                // it.
                this.items.Add(container);
            }

            container.Data = this.data[index];
            container.Orientation = this.Orientation;
            container.Index = index;

            // The optional callback runs after Data, Orientation and Index are set, so it sees the
            // final values.
            if (this.prepareItemContainer != null)
            {
                this.prepareItemContainer(container);
            }
        }

        private void RecycleItems(Predicate<T> shouldRecycle)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                T container = this.items[i] as T;
                if (container != null && !container.IsRecycled() && shouldRecycle(container))
                {
                    this.Recycle(container);
                }
            }
        }

        private T GetRecycledItem(IList<T> containers)
        {
            T container = containers[0];
            containers.RemoveAt(0);
            // Orientation is set again because it may have changed since the container was
            // recycled.
            container.Orientation = this.Orientation;
            return container;
        }
    }
}
