/*
 * Keeps a collection of property definitions tied to the grid that shows it and to the definition
 * that owns it. The grid is held weakly. When the collection is attached to a different live grid,
 * that grid is pushed recursively into every member and its nested collections. Each Add or Reset
 * notification stamps the affected items with the current grid and owner, and each Remove clears
 * the grid on removed items. Before items are removed or cleared, the grid's stored subscriptions
 * for each item's NestedProperties are unsubscribed and dropped. Setting the search string copies
 * it to every member.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents a collection of <see cref="PropertyDefinition"/>.
    /// </summary>
    public class PropertyDefinitionCollection : ObservableItemCollection<PropertyDefinition>
    {
        /// <summary>
        /// The reference is weak so the collection does not keep the grid alive. Once the grid is
        /// collected, GetParentPropertyGrid returns null.
        /// </summary>
        private WeakReference propertyGridReference;

        private string searchString;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDefinitionCollection"/> class.
        /// </summary>
        public PropertyDefinitionCollection()
            : base()
        {
        }

        /// <summary>
        /// Assigned as ParentProperty to every item on Add or Reset. It stays null unless something
        /// sets it.
        /// </summary>
        internal PropertyDefinition PropertyDefinitionOwner
        {
            get;
            set;
        }

        internal void SetParentPropertyGrid(RadPropertyGrid propertyGrid)
        {
            // Propagation happens only when the earlier grid is still alive and differs from the
            // new one. On first attachment, or when the old grid has been collected, only the
            // reference is stored and members are not touched.
            if (this.propertyGridReference != null)
            {
                if (this.propertyGridReference.Target != null && !this.propertyGridReference.Target.Equals(propertyGrid))
                {
                    this.PropagateChange(propertyGrid);
                }
            }

            this.propertyGridReference = new WeakReference(propertyGrid);
        }

        internal RadPropertyGrid GetParentPropertyGrid()
        {
            if (this.propertyGridReference != null && this.propertyGridReference.IsAlive)
            {
                return this.propertyGridReference.Target as RadPropertyGrid;
            }

            return null;
        }

        /// <summary>
        /// Recurses into NestedProperties only when it has items, so the depth follows the nesting
        /// of definitions.
        /// </summary>
        private void PropagateChange(RadPropertyGrid newPropertyGrid)
        {
            foreach (var member in this)
            {
                member.ParentPropertyGrid = newPropertyGrid;
                if (member.NestedProperties.Count > 0)
                {
                    member.NestedProperties.PropagateChange(newPropertyGrid);
                }
            }
        }
        protected override void RemoveItem(int index)
        {
            // The item is read before the base removal, while it is still at the index. Its
            // subscriptions are dropped before the Remove notification is raised.
            PropertyDefinition item = this[index];
            var parentPropertyGrid = this.GetParentPropertyGrid();
            if (item != null && parentPropertyGrid != null)
            {
                RemoveSubscriptionsFromParent(parentPropertyGrid, item);
            }

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            var parentPropertyGrid = this.GetParentPropertyGrid();
            if (parentPropertyGrid != null)
            {
                // Null entries are skipped because their NestedProperties cannot be read.
                foreach (var item in this.Where(pd => pd != null))
                {
                    RemoveSubscriptionsFromParent(parentPropertyGrid, item);
                }
            }

            base.ClearItems();
        }

        /// <summary>
        /// Both grid dictionaries are keyed by the definition's NestedProperties collection. For
        /// each dictionary, a found token is unsubscribed and its entry removed, and a missing key
        /// changes nothing.
        /// </summary>
        private static void RemoveSubscriptionsFromParent(RadPropertyGrid propertyGrid, PropertyDefinition propertyDefinition)
        {
            WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs> collectionToken = null;
            WeakEvent.WeakEventToken<ItemChangedEventArgs<PropertyDefinition>> itemChangedToken = null;
            if (propertyGrid.CollectionChangedSubscriptions.TryGetValue(propertyDefinition.NestedProperties, out collectionToken))
            {
                collectionToken.Unsubscribe();
                propertyGrid.CollectionChangedSubscriptions.Remove(propertyDefinition.NestedProperties);
            }
            if (propertyGrid.ItemChangedSubscriptions.TryGetValue(propertyDefinition.NestedProperties, out itemChangedToken))
            {
                itemChangedToken.Unsubscribe();
                propertyGrid.ItemChangedSubscriptions.Remove(propertyDefinition.NestedProperties);
            }
        }

        /// <summary>
        /// Raising Reset makes OnCollectionChanged re-stamp every current item with the present
        /// grid and owner.
        /// </summary>
        internal void ResetCollection()
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base notification is raised before items are updated.
            base.OnCollectionChanged(e);

            Action<PropertyDefinition> updateItem = (pd) =>
            {
                pd.ParentPropertyGrid = this.GetParentPropertyGrid();
                pd.ParentProperty = this.PropertyDefinitionOwner;
            };

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // NewItems is filtered by type, so entries that are not PropertyDefinition are
                // ignored.
                e.NewItems.OfType<PropertyDefinition>().ToList().ForEach(updateItem);
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.ToList().ForEach(updateItem);
            }

            // Removed items lose only their grid; ParentProperty is left as it was. Replace and
            // Move notifications update no items.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object item in e.OldItems)
                {
                    PropertyDefinition propertyDefinition = item as PropertyDefinition;
                    if (propertyDefinition != null)
                    {
                        propertyDefinition.ParentPropertyGrid = null;
                    }
                }
            }
        }

        internal string SearchString
        {
            get
            {
                return this.searchString;
            }
            set
            {
                // The field is stored first, so UpdateMembersSearchString reads the new value.
                this.searchString = value;
                this.UpdateMembersSearchString();
            }
        }

        internal void UpdateMembersSearchString()
        {
            // Overwrites each member's search string with this collection's value, including null.
            this.ToList().ForEach(pd => pd.SearchString = this.SearchString);
        }
    }
}
