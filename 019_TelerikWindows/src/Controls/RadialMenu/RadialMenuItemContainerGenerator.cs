/*
 * Maps data items that implement IRadialMenuItem to the RadRadialMenuItem containers that display
 * them. A lookup returns a mapped container, or maps an item that is already a container to
 * itself. Otherwise the caller creates a container and calls SetupContainerForItem, which binds
 * the container's properties two-way to the item and records the pair. Removing an item drops its
 * entry and, for a separate container, clears those bindings and its DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls.RadialMenu
{
    /// <summary>
    /// Generates the container for items.
    /// </summary>
    public sealed class RadialMenuItemContainerGenerator
    {
        internal RadialMenuItemContainerGenerator()
        {
            this.ItemsMapping = new Dictionary<IRadialMenuItem, RadRadialMenuItem>();
        }

        /// <summary>
        /// Keyed by item, and a self-container item maps to itself; entries stay until
        /// RemoveContainerForItem, and keys must be unique.
        /// </summary>
        internal Dictionary<IRadialMenuItem, RadRadialMenuItem> ItemsMapping { get; private set; }

        /// <summary>
        /// Returns the items container for the item.
        /// </summary>
        public RadRadialMenuItem GetGeneratedContainerForItem(IRadialMenuItem item)
        {
            if (item != null)
            {
                if (this.ItemsMapping.ContainsKey(item))
                {
                    return this.ItemsMapping[item];
                }

                // An item that is itself a container needs no bindings, so it is recorded as its
                // own container and returned.
                if (IsItemContainer(item))
                {
                    RadRadialMenuItem container = (RadRadialMenuItem)item;
                    this.AddToDictionary(item, container);
                    return container;
                }
            }
            // Reached for a null item, or for an unmapped item that is not a container; the caller
            // must then create and set up a container.
            return null;
        }

        /// <summary>
        /// Returns the item for the item container.
        /// </summary>
        public IRadialMenuItem GetItemFromContainer(RadRadialMenuItem container)
        {
            // The reverse lookup scans the values linearly; if several keys share the container,
            // the first entry enumerated wins.
            if (container != null && this.ItemsMapping.ContainsValue(container))
            {
                return this.ItemsMapping.First(p => p.Value == container).Key;
            }

            return null;
        }

        internal void SetupContainerForItem(RadRadialMenuItem container, IRadialMenuItem item)
        {
            PrepareContainerForItemOverride(container, item);
            // Dictionary.Add throws ArgumentException if the item is already mapped, so call this
            // only for items that have no container yet.
            this.AddToDictionary(item, container);
        }

        internal void RemoveContainerForItem(IRadialMenuItem item)
        {
            if (this.ItemsMapping.ContainsKey(item))
            {
                // Self-container items hold their own values rather than bindings, so clearing
                // them would wipe their settings.
                if (!IsItemContainer(item))
                {
                    ClearContainerForItemOverride(this.ItemsMapping[item]);
                }

                this.ItemsMapping.Remove(item);
            }
        }

        private static void PrepareContainerForItemOverride(RadRadialMenuItem container, IRadialMenuItem item)
        {
            // Each binding below has no Source, so its path resolves against this DataContext;
            // TwoWay mode writes container changes, such as IsSelected, back to the item.
            container.DataContext = item;

            container.SetBinding(RadRadialMenuItem.CommandParameterProperty, new Binding("CommandParameter") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.CommandTargetProperty, new Binding("CommandTarget") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.CommandProperty, new Binding("Command") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.HeaderProperty, new Binding("Header") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.IconContentProperty, new Binding("IconContent") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.ToolTipContentProperty, new Binding("ToolTipContent") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.GroupNameProperty, new Binding("GroupName") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.ContentSectorBackgroundProperty, new Binding("ContentSectorBackground") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.CanUserSelectProperty, new Binding("CanUserSelect") { Mode = BindingMode.TwoWay });
            container.SetBinding(RadRadialMenuItem.ItemsSourceProperty, new Binding("ItemsSource") { Mode = BindingMode.TwoWay });
        }

        private static void ClearContainerForItemOverride(RadRadialMenuItem container)
        {
            // ClearValue removes the bindings set in PrepareContainerForItemOverride; DataContext
            // is cleared last so the container goes back to its inherited value.
            container.ClearValue(RadRadialMenuItem.CommandProperty);
            container.ClearValue(RadRadialMenuItem.CommandTargetProperty);
            container.ClearValue(RadRadialMenuItem.CommandParameterProperty);
            container.ClearValue(RadRadialMenuItem.HeaderProperty);
            container.ClearValue(RadRadialMenuItem.IconContentProperty);
            container.ClearValue(RadRadialMenuItem.ToolTipContentProperty);
            container.ClearValue(RadRadialMenuItem.IsSelectedProperty);
            container.ClearValue(RadRadialMenuItem.GroupNameProperty);
            container.ClearValue(RadRadialMenuItem.ContentSectorBackgroundProperty);
            container.ClearValue(RadRadialMenuItem.CanUserSelectProperty);
            container.ClearValue(RadRadialMenuItem.ItemsSourceProperty);
            container.ClearValue(FrameworkElement.DataContextProperty);
        }

        private static bool IsItemContainer(IRadialMenuItem item)
        {
            return item is RadRadialMenuItem;
        }

        private void AddToDictionary(IRadialMenuItem item, RadRadialMenuItem container)
        {
            this.ItemsMapping.Add(item, container);
        }
    }
}
