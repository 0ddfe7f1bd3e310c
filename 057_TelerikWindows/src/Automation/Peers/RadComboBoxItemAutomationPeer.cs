#if !SILVERLIGHT
namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Automation.Provider;
    using Telerik.Windows.Controls;
    using System.Reflection;

    /// <summary>
    /// RadComboBoxItemAutomationPeer to expose low level automation information about RadComboBox's items
    /// to the automation extensions
    /// </summary>
    public class RadComboBoxItemAutomationPeer : SelectorItemAutomationPeer, ISelectionItemProvider
    {
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var itemCore = RadComboBoxItemOwner;

            var ret = itemCore.ListListBoxItemProperties();

            return ret;
        }

        /// <summary>
        /// Gets the class name of the ComboBox item.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return "RadComboBoxItem";
        }

        /// <summary>
        /// Gets a string that describes the functionality of of the AutomationPeer.
        /// </summary>
        /// <returns>
        /// The string containing the simple help text.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            if (this.RadComboBoxItemOwner != null)
            {
                string helpText = base.GetHelpTextCore();
                if (!string.IsNullOrEmpty(helpText))
                {
                    return helpText;
                }
                else
                {
                    object tooltipContent = this.RadComboBoxItemOwner.GetValue(RadToolTipService.ToolTipContentProperty);

                    if (tooltipContent != null)
                    {
                        if (tooltipContent is FrameworkElement)
                        {
                            var automationPeer = new FrameworkElementAutomationPeer(tooltipContent as FrameworkElement);

                            string toolTipText = automationPeer.GetName();

                            if (!string.IsNullOrEmpty(toolTipText))
                            {                                
                                return toolTipText;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(tooltipContent.ToString()))
                            {
                                return tooltipContent.ToString();
                            }
                        }
                    }
                }
            }

            return "RadComboBoxItem";
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Test)
            {
                var customProperties = this.GetCustomPropertyValuesCore();

                var serializedRes = customProperties.Serialize();

                return serializedRes;
            }

            if (this.RadComboBoxItemOwner == null)
            {
                return string.Empty;
            }
            
            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadComboBoxItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="item">The owner of the automation peer.</param>
        /// <param name="radComboBoxAutomationPeer">The RadComboBox's parent automation peer.</param>
        public RadComboBoxItemAutomationPeer(object item, RadComboBoxAutomationPeer radComboBoxAutomationPeer)
            : base(item, radComboBoxAutomationPeer)
        {
        }

        /// <summary>
        /// Gets the object that implements ISelectionProvider and acts as a container for the calling object.
        /// </summary>
        /// <returns>
        /// The object that implments <see cref="T:System.Windows.Automation.Provider.ISelectionProvider"/> and acts as a container for the calling object.
        ///   </returns>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                return this.ProviderFromPeer(this.ItemsControlAutomationPeer);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether an item is selected.
        /// </summary>
        /// <returns>
        /// True if the element is selected; otherwise, false.
        /// </returns>
        public bool IsSelected
        {
            get
            {
                return this.EnsureComboBoxControl().SelectedItem == this.Item;
            }
        }

        private RadComboBox RadComboBoxControl
        {
            get
            {
                return this.ItemsControlAutomationPeer.Owner as RadComboBox;    
            }
        }

        private RadComboBoxItem RadComboBoxItemOwner
        {
            get
            {                
                var itemContainer = this.RadComboBoxControl.ContainerFromItemOrContainer(this.Item);
                return itemContainer;
            }
        }

        /// <summary>
        /// Gets the control pattern for the specified pattern interface of the screen element.
        /// </summary>
        /// <param name="patternInterface">The enumeration that identifies the control pattern to return.</param>
        /// <returns>
        /// The automation peer.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

       
        /// <summary>
        /// Adds the current element to the collection of selected items in the selection container that  its Peer is a part of. Does not remove currently selected items from the selection.
        ///   </summary>
        /// <exception cref="T:System.InvalidOperationException">
        /// This UIAutomationClient is not able to determine the correct selection container.
        ///   </exception>
        public void AddToSelection()
        {
            this.EnsureEnabled();
            this.EnsureComboBoxControl().SelectedItem = this.Item;
        }

        /// <summary>
        /// Removes the current element from the collection of selected items in the selection container that  its Peer is a part of. Does not remove currently selected items from the selection.
        ///   </summary>
        /// <exception cref="T:System.InvalidOperationException">
        /// This UI Automation object is not able to determine the correct selection container.
        ///   </exception>
        public void RemoveFromSelection()
        {
            this.EnsureEnabled();
            this.EnsureComboBoxControl().SelectedItem = null;
        }

        /// <summary>
        /// Clears any selection that is already in place in the selection container that  its Peer is a part of and then selects the current element.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">
        /// This UI Automation object is not able to determine the correct selection container.
        ///   </exception>
        public void Select()
        {
            this.EnsureEnabled();
            this.EnsureComboBoxControl().SelectItemDelayedSelectionChanged(this.Item);
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>
        /// The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.ListItem"/> enumeration value.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetNameCore()
        {
            var comboBox = this.RadComboBoxControl;

            if (comboBox != null)
            {
                string displayMemberPath = comboBox.DisplayMemberPath;
                if (!string.IsNullOrEmpty(displayMemberPath) && this.Item != null)
                {
                    PropertyInfo pi = this.Item.GetType().GetProperty(displayMemberPath);
                    if (pi != null)
                    {
                        object displayItemContent = pi.GetValue(this.Item, null);
                        if (displayItemContent != null)
                        {
                            return displayItemContent.ToString() ;
                        }
                    }
                }
            }

            return base.GetNameCore();
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "combo box item";
        }

        private void EnsureEnabled()
        {
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
        }

        private RadComboBox EnsureComboBoxControl()
        {
            if (this.ItemsControlAutomationPeer == null)
            {
                throw new InvalidOperationException("The combobox item is not associated with RadComboBox's automation peer");
            }

            var comboBox = this.ItemsControlAutomationPeer.Owner as RadComboBox;
            if (comboBox == null)
            {
                throw new InvalidOperationException("The combobox item's Owner have to be RadComboBox");
            }

            return comboBox;
        }
    }
}
#endif
