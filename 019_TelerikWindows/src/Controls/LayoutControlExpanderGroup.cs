using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.LayoutControl.Serialization;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a layout control container that can be expanded/collapsed by the user.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlExpanderGroup : Telerik.Windows.Controls.LayoutControl.LayoutControlGroupBase, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="Header"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(LayoutControlExpanderGroup), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(LayoutControlExpanderGroup), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IsExpandable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandableProperty =
            DependencyProperty.Register("IsExpandable", typeof(bool), typeof(LayoutControlExpanderGroup), new PropertyMetadata(true));

        /// <summary>
        /// Gives this group its own default style key instead of inheriting the base group's style.
        /// </summary>
        static LayoutControlExpanderGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlExpanderGroup), new FrameworkPropertyMetadata(typeof(LayoutControlExpanderGroup)));
        }

        /// <summary>
        /// Initializes a new instance of the LayoutControlExpanderGroup class.
        /// </summary>
        public LayoutControlExpanderGroup()
        {
            TelerikLicense.Verify(this);
        }

        /// <summary>
        /// Gets or sets whether the expander group is expanded or collapsed.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)this.GetValue(IsExpandedProperty);
            }
            set
            {
                this.SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the expander group is able to be expanded or collapsed by the user.
        /// </summary>
        public bool IsExpandable
        {
            get
            {
                return (bool)this.GetValue(IsExpandableProperty);
            }
            set
            {
                this.SetValue(IsExpandableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the header of the expander group.
        /// </summary>
        public object Header
        {
            get
            {
                return this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// Expander state is read after the base restore, and each key is applied only when present
        /// and valid, so older saved layouts without these keys still load.
        /// </summary>
        public override void Deserialize(SerializationInfo info)
        {
            base.Deserialize(info);

            bool isExpanded;
            if (info["IsExpanded"] != null && bool.TryParse(info["IsExpanded"].ToString(), out isExpanded))
            {
                this.IsExpanded = isExpanded;
            }

            bool isExpandable;
            if (info["IsExpandable"] != null && bool.TryParse(info["IsExpandable"].ToString(), out isExpandable))
            {
                this.IsExpandable = isExpandable;
            }

            if (info["Header"] != null)
            {
                // Header is assigned as stored; for a non-element header this is the string
                // written during saving.
                this.Header = info["Header"];
            }
        }

        /// <summary>
        /// Resets control's style to the control's default style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlExpanderGroup));
        }

        /// <summary>
        /// The expander keys are added here, not in Serialize, so they are already present in the
        /// info when the ElementSaved handlers run in the base call.
        /// </summary>
        internal override void OnElementSaved(FrameworkElement element, SerializationInfo info)
        {
            if (info != null)
            {
                // A header that is a FrameworkElement becomes a child entry with relation type
                // "Header", not a key in this info.
                this.SerializeChildObject(info, "Header", this.Header);

                info["IsExpanded"] = this.IsExpanded;
                info["IsExpandable"] = this.IsExpandable;
            }

            base.OnElementSaved(element, info);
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
        /// Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
        /// to be used by the Silverlight automation infrastructure.
        /// </summary>
        /// <returns>The class-specific Silverlight AutomationPeer subclass.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled returns no peer, Basic uses the default ItemsControl peer, and only the
            // remaining mode creates the specific peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new LayoutControlExpanderGroupAutomationPeer(this);
        }
    }
}
