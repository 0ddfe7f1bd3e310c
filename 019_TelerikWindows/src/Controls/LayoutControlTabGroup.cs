using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.LayoutControl;
using Telerik.Windows.Controls.LayoutControl.Serialization;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a container that allows the switching between items presenting each of them within a tab item.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlTabGroup : LayoutControlGroupBase, IThemable
    {
        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(LayoutControlTabGroup), new PropertyMetadata(null));

        /// <summary>
        /// Filled from the template part in OnApplyTemplate; it stays null until the template is
        /// applied or when the template has no such part.
        /// </summary>
        private FrameworkElement contentElement;

        static LayoutControlTabGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlTabGroup), new FrameworkPropertyMetadata(typeof(LayoutControlTabGroup)));
        }

        /// <summary>
        /// Initializes a new instance of the LayoutControlTabGroup class.
        /// </summary>
        public LayoutControlTabGroup()
        {
            TelerikLicense.Verify(this);
            // Selection of the first tab is deferred to Loaded, because containers may not be
            // generated when items are first added.
            this.Loaded += this.LayoutControlTabGroup_Loaded;
        }

        /// <summary>
        /// Gets or sets the selected LayoutControlTabGroupItem item.
        /// </summary>
        public object SelectedItem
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

        internal LayoutControlTabGroupItem SelectedContainer
        {
            get;
            private set;
        }

        internal FrameworkElement ContentElement
        {
            get
            {
                return this.contentElement;
            }
        }

        /// <summary>
        /// Resets control's style to the control's default style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlTabGroup));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application 
        /// code or internal processes (such as a rebuilding layout pass) call 
        /// System.Windows.Controls.Control.ApplyTemplate. In simplest terms, this 
        /// means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.contentElement = this.GetTemplateChild("PART_ContentElement") as FrameworkElement;
        }

        /// <summary>
        /// Keeps at most one selected container: the previous one is deselected before the new one
        /// is stored.
        /// </summary>
        internal void OnSelectionChanged(LayoutControlTabGroupItem newItem)
        {
            LayoutControlTabGroupItem oldItem = this.SelectedContainer;
            // Returning early on the same item prevents recursion, since clearing IsSelected on
            // the old item does not call back here, but setting it on a new one does.
            if (oldItem == newItem)
            {
                return;
            }

            if (oldItem != null)
            {
                oldItem.IsSelected = false;
            }
            this.SelectedContainer = newItem;
            // newItem must not be null; SelectedItem tracks the container's Content rather than
            // the container itself.
            this.SelectedItem = newItem.Content;
        }

        internal void UpdateSelectedItemContent()
        {
            if (this.SelectedContainer == null)
            {
                return;
            }

            this.SelectedItem = this.SelectedContainer.Content;
        }

        /// <summary>
        /// Fires when the System.Windows.FrameworkElement is initialized.
        /// </summary>
        /// <param name="e">System.EventArgs.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Must be called in OnInitialized, this way when the element is put into
            // another Parent that defines its own Style it will still have the resources.
            // Applications which want to customize the resource should do it in the constructor.
            this.ResetTheme();
        }

        /// <summary>
        /// The method that is called before dependency properties on the container are set.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The corresponding item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            LayoutControlTabGroupItem container = element as LayoutControlTabGroupItem;
            if (container != null)
            {
                container.ParentLayoutControlTabGroup = this;

                // A container already marked selected in markup takes the selection as soon as it
                // is prepared.
                if (container.IsSelected)
                {
                    this.OnSelectionChanged(container);
                }
            }
        }

        /// <summary>
        /// Undoes the effects of the PrepareContainerForItemOverride method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The corresponding item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            LayoutControlTabGroupItem container = element as LayoutControlTabGroupItem;
            if (container != null)
            {
                container.ParentLayoutControlTabGroup = null;
            }
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is LayoutControlTabGroupItem;
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>The element that is used to display the given item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LayoutControlTabGroupItem();
        }

        /// <summary>
        /// Called when the System.Windows.Controls.ItemsControl.ItemsSource property
        /// changes.
        /// </summary>
        /// <param name="e">Information about the event.</param>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Only the first removed item is checked; a removal that takes the selected tab away
            // clears the selection so that SelectFirstItem can choose again.
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                bool isOldItemDetached = false;

                // A selected container with no logical parent is treated as removed, even when it
                // is not the first item in OldItems.
                if (this.SelectedContainer != null && this.SelectedContainer.Parent == null)
                {
                    isOldItemDetached = true;
                }

                if (e.OldItems[0] == this.SelectedItem || e.OldItems[0] == this.SelectedContainer || isOldItemDetached)
                {
                    this.SelectedItem = null;
                    this.SelectedContainer = null;
                }

                this.SelectFirstItem();
            }

            // A reset carries no removed items, so the selection is dropped when its item is gone.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset && this.SelectedContainer != null
                && !this.Items.Contains(this.SelectedContainer) && !this.Items.Contains(this.SelectedItem))
            {
                this.SelectedItem = null;
                this.SelectedContainer = null;
            }

            // Before Loaded, containers are usually not generated yet, so selection of the first
            // tab is left to the Loaded handler.
            if (this.IsLoaded && this.SelectedItem == null)
            {
                this.SelectFirstItem();
            }
        }

        /// <summary>
        /// Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
        /// to be used by the Silverlight automation infrastructure.
        /// </summary>
        /// <returns>The class-specific Silverlight AutomationPeer subclass.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }
            
            return new LayoutControlTabGroupAutomationPeer(this);
        }

        private void LayoutControlTabGroup_Loaded(object sender, RoutedEventArgs e)
        {
            this.SelectFirstItem();
        }

        private void SelectFirstItem()
        {
            if (this.SelectedContainer == null && this.Items.Count > 0)
            {
                // Returns null when the first container is not realized, in which case nothing is
                // selected yet.
                LayoutControlTabGroupItem container = this.ItemContainerGenerator.ContainerFromIndex(0) as LayoutControlTabGroupItem;
                if (container != null)
                {
                    container.IsSelected = true;
                    this.OnSelectionChanged(container);
                }
            }
        }
    }
}
