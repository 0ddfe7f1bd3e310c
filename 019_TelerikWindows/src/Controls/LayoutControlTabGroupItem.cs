using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.LayoutControl;
using Telerik.Windows.Controls.LayoutControl.Serialization;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an item within LayoutControlTabGroup control.Its content is displayed in the tab header.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlTabGroupItem : HeaderedContentControl, ISerializable, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
            "IsSelected",
            typeof(bool),
            typeof(LayoutControlTabGroupItem),
            new PropertyMetadata(false, new PropertyChangedCallback(OnIsSelectedChanged)));

        static LayoutControlTabGroupItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlTabGroupItem), new FrameworkPropertyMetadata(typeof(LayoutControlTabGroupItem)));
        }

        /// <summary>
        /// Gets or sets whether this item is currently selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(IsSelectedProperty);
            }
            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
        }

        internal LayoutControlTabGroup ParentLayoutControlTabGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Resets control's style to the control's default style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlTabGroupItem));
        }

        /// <summary>
        /// Used to create a serializable representation of this instance.
        /// </summary>
        /// <returns>Instance of Serialization info.</returns>
        public SerializationInfo Serialize()
        {
            SerializationInfo info = new SerializationInfo(this.GetType());
            LayoutElementSavingEventArgs args = new LayoutElementSavingEventArgs(this, info);
            // A tab item reports its events through its owning tab group; without that owner, it
            // falls back to the nearest group in the visual tree.
            var parentGroup = this.ParentLayoutControlTabGroup ?? this.ParentOfType<LayoutControlGroupBase>();
            if (parentGroup != null)
            {
                parentGroup.OnElementSaving(args);
            }

            string id = RadLayoutControl.GetSerializationId(this);

            // With no parent group, no saving handler runs, so only a missing id can cancel the
            // save.
            if (args.Cancel || string.IsNullOrEmpty(id))
            {
                return null;
            }
            
            SerializationUtilities.PrepareBaseSerializationInfo(this, info, id);

            info["IsSelected"] = this.IsSelected;

            // Header and Content are saved only through a parent group, since the child-object
            // helper belongs to the group; an item with no parent group saves neither.
            if (parentGroup != null)
            {
                parentGroup.SerializeChildObject(info, "Header", this.Header);
                parentGroup.SerializeChildObject(info, "Content", this.Content);
            }
           
            if (parentGroup != null)
            {
                parentGroup.OnElementSaved(this, info);
            }
            
            return info;
        }

        /// <summary>
        /// Deserializes the specified SerializationInfo object.
        /// </summary>
        /// <param name="info">SerializationInfo which holds all needed data to deserialize the instance.</param>
        public void Deserialize(SerializationInfo info)
        {
            SerializationUtilities.RestorePropertiesFromInfo(this, info);

            bool isSelected;
            // Setting IsSelected here also selects the tab in its group when a parent is already
            // assigned, via the property callback.
            if (info["IsSelected"] != null && bool.TryParse(info["IsSelected"].ToString(), out isSelected))
            {
                this.IsSelected = isSelected;
            }

            if (info["Header"] != null)
            {
                this.Header = info["Header"];
            }

            if (info["Content"] != null)
            {
                this.Content = info["Content"];
            }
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
        /// Invoked when an unhandled System.Windows.Input.Mouse.MouseLeftButtonDown
        /// routed event is raised on this element. Implement this method to add class
        /// handling for this event.
        /// </summary>
        /// <param name="e">The System.Windows.Input.MouseButtonEventArgs that contains the
        /// event data.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Selection happens after the base handling, whether or not the click was marked
            // handled there.
            this.IsSelected = true;
        }

        /// <summary>
        /// Called when the System.Windows.Controls.ContentControl.Content property
        /// changes.
        /// </summary>
        /// <param name="oldContent">The old value of the System.Windows.Controls.ContentControl.Content
        /// property.</param>
        /// <param name="newContent">The new value of the System.Windows.Controls.ContentControl.Content
        /// property.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // The group's SelectedItem mirrors the selected tab's Content, so a content change
            // must be pushed to the group.
            if (this.ParentLayoutControlTabGroup != null && this.IsSelected)
            {
                this.ParentLayoutControlTabGroup.UpdateSelectedItemContent();
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutControlTabGroupItem item = d as LayoutControlTabGroupItem;
            // Only a change to true notifies the group; deselection is done by the group itself.
            // Before a parent is assigned, selection is picked up in
            // PrepareContainerForItemOverride instead.
            if (item.ParentLayoutControlTabGroup != null && (bool)e.NewValue)
            {
                item.ParentLayoutControlTabGroup.OnSelectionChanged(item);
            }
        }
    }
}
