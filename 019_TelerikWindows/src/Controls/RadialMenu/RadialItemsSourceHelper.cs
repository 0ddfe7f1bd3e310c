/*
 * Keeps a radial menu's child item collection in step with its items source, using the menu's
 * container generator to reuse, create or release containers. Clearing first drops the generator
 * mappings for the old items and then empties the child collection. Adding walks at most the first
 * eight source items, reusing a mapped container or an item that is itself a container, or else
 * creating and setting up a new one. Every change to the child collection runs inside a scope that
 * raises the menu's UpdateItemsFromItemsSourceOperation flag and lowers it again when disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.RadialMenu
{
    internal static class RadialItemsSourceHelper
    {
        /// <summary>
        /// Caps how many containers are built from the source; with ten source items, only the
        /// first eight get containers.
        /// </summary>
        private const int MaxItemsCount = 8;

        /// <summary>
        /// Holds the flag true from construction until Dispose, so each using block pairs the set
        /// with a reset even if the collection change throws.
        /// </summary>
        private class UpdateItemsFromItemsSourceOperationScope : IDisposable
        {
            private RadRadialMenu menu;

            public UpdateItemsFromItemsSourceOperationScope(RadRadialMenu menu)
            {
                this.menu = menu;
                this.menu.UpdateItemsFromItemsSourceOperation = true;
            }

            public void Dispose()
            {
                this.menu.UpdateItemsFromItemsSourceOperation = false;
                this.menu = null;
            }
        }

        public static void ClearMenuItemCollectionAndGeneratedItems(RadRadialMenu menu, ObservableCollection<RadRadialMenuItem> childItems, IEnumerable<IRadialMenuItem> oldItems)
        {
            if (oldItems != null)
            {
                foreach (var item in oldItems)
                {
                    menu.ItemContainerGenerator.RemoveContainerForItem(item);
                }
            }

            if (childItems != null)
            {
                using (new UpdateItemsFromItemsSourceOperationScope(menu))
                {
                    childItems.Clear();
                }
            }
        }

        public static void AddItemsFromItemsSource(RadRadialMenu menu, ObservableCollection<RadRadialMenuItem> childItems, IEnumerable<IRadialMenuItem> itemsSourceCollection)
        {
            if (itemsSourceCollection == null || childItems == null)
            {
                return;
            }

            foreach (IRadialMenuItem item in itemsSourceCollection.Take(MaxItemsCount))
            {
                RadRadialMenuItem menuItem = menu.ItemContainerGenerator.GetGeneratedContainerForItem(item);

                if (menuItem == null)
                {
                    menuItem = new RadRadialMenuItem();

                    using (new UpdateItemsFromItemsSourceOperationScope(menu))
                    {
                        childItems.Add(menuItem);
                    }

                    menu.ItemContainerGenerator.SetupContainerForItem(menuItem, item);
                }
                else
                {
                    using (new UpdateItemsFromItemsSourceOperationScope(menu))
                    {
                        childItems.Add(menuItem);
                    }
                }
            }
        }

        public static void RegenerateItemsFromItemsSource(RadRadialMenu menu, ObservableCollection<RadRadialMenuItem> childItems, IEnumerable<IRadialMenuItem> itemsSourceCollection)
        {
            // The current children stand in as the old items; the removal loop has to run before
            // Clear, since both work on the same collection.
            ClearMenuItemCollectionAndGeneratedItems(menu, childItems, childItems);
            AddItemsFromItemsSource(menu, childItems, itemsSourceCollection);
        }
    }
}
