using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telerik.Windows.Controls;
using System.Windows;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Defines an automation peer that exposes <see cref="RadRibbonGroup"/> to the automation layer.
    /// </summary>
    public class RibbonGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner<see cref="RadRibbonGroup"/>.</param>
        public RibbonGroupAutomationPeer(RadRibbonGroup owner)
            : base(owner)
        {
        }

        private RadRibbonGroup GroupOwner
        {
            get
            {
                // Null if the owner is not a RadRibbonGroup; GetChildrenCore dereferences this
                // without a check, so it assumes the constructor's type.
                return this.Owner as RadRibbonGroup;
            }
        }

        /// <summary>
        /// Gets the automation control type.
        /// </summary>
        /// <returns>The automation control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>A list containing the children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // An empty group reports null rather than an empty list, so it shows no children at
            // all.
            if (this.GroupOwner.Items.Count <= 0)
            {
                return null;
            }

            var children = new List<AutomationPeer>(this.GroupOwner.Items.Count);
            for (int index = 0; index < this.GroupOwner.Items.Count; index++)
            {
                // Only realized containers are considered; items without a generated container are
                // skipped.
                FrameworkElement itemElement = this.GroupOwner.ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement;
                if (itemElement != null)
                {
                    // An existing peer is reused so the element keeps one identity in the
                    // automation tree; a new one is created only when none exists yet.
                    AutomationPeer itemPeer = UIElementAutomationPeer.FromElement(itemElement);
                    if (itemPeer == null)
                    {
                        itemPeer = UIElementAutomationPeer.CreatePeerForElement(itemElement);
                    }
                    if (itemPeer == null)
                    {
                        // An element with no peer of its own has its children lifted into the
                        // group, so its contents stay reachable.
                        var childrenCollection = new FrameworkElementAutomationPeer(itemElement).GetChildren();
                        if (childrenCollection != null && childrenCollection.Count > 0)
                        {
                            children.AddRange(childrenCollection);
                        }
                    }
                    if (itemPeer != null)
                    {
                        children.Add(itemPeer);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonGroup).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonGroup).Name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            if (this.GroupOwner != null && !string.IsNullOrEmpty(this.GroupOwner.Name))
            {
                return this.GroupOwner.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>A string containing the item status representation.</returns>
        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Full && this.GroupOwner != null)
            {
                // The status string comes from the owner's headered-items property list, with no
                // extras added here.
                List<PropertyValuePair> properties = this.GroupOwner.ListHeaderedItemsControlProperties();
                return properties.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
