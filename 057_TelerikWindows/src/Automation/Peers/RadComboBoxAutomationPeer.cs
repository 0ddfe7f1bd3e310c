#if !SILVERLIGHT
namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls;

    /// <summary>
    /// RadComboBoxAutomationPeer to expose RadComboBox's low level automation information to the automation extensions
    /// </summary>
    public class RadComboBoxAutomationPeer : SelectorAutomationPeer, IValueProvider, IExpandCollapseProvider, ISelectionProvider
    {
        private const int MaxCountGenerateItemEvents = 20;

        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var ownerCoreRadComboBox = this.RadComboBoxOwner;

            var ret = ownerCoreRadComboBox.ListSelectorProperties();

            if (ownerCoreRadComboBox == null)
            {
                return ret;
            }

            ret.Add(new PropertyValuePair("Command", ownerCoreRadComboBox.Command));
            ret.Add(new PropertyValuePair("CommandParameter", ownerCoreRadComboBox.CommandParameter));
            ret.Add(new PropertyValuePair("CommandTarget", ownerCoreRadComboBox.CommandTarget));
            ret.Add(new PropertyValuePair("CanAutocompleteSelectItems", ownerCoreRadComboBox.CanAutocompleteSelectItems));
            ret.Add(new PropertyValuePair("CanKeyboardNavigationSelectItems", ownerCoreRadComboBox.CanKeyboardNavigationSelectItems));
            ret.Add(new PropertyValuePair("NonEditableTemplate", ownerCoreRadComboBox.NonEditableTemplate));
            ret.Add(new PropertyValuePair("EditableTemplate", ownerCoreRadComboBox.EditableTemplate));
            ret.Add(new PropertyValuePair("TextSearchMode", ownerCoreRadComboBox.TextSearchMode));
            ret.Add(new PropertyValuePair("IsFilteringEnabled", ownerCoreRadComboBox.IsFilteringEnabled));
            ret.Add(new PropertyValuePair("IsDropDownOpen", ownerCoreRadComboBox.IsDropDownOpen));
            ret.Add(new PropertyValuePair("DropDownWidth", ownerCoreRadComboBox.DropDownWidth));
            ret.Add(new PropertyValuePair("IsEditable", ownerCoreRadComboBox.IsEditable));
            ret.Add(new PropertyValuePair("IsWatermarkVisible", ownerCoreRadComboBox.IsWatermarkVisible));
            ret.Add(new PropertyValuePair("OpenDropDownOnFocus", ownerCoreRadComboBox.OpenDropDownOnFocus));
            ret.Add(new PropertyValuePair("IsReadOnly", ownerCoreRadComboBox.IsReadOnly));
            ret.Add(new PropertyValuePair("MaxDropDownHeight", ownerCoreRadComboBox.MaxDropDownHeight));
            ret.Add(new PropertyValuePair("MinDropDownWidth", ownerCoreRadComboBox.MinDropDownWidth));
            ret.Add(new PropertyValuePair("SelectionBoxItem", ownerCoreRadComboBox.SelectionBoxItem));
            ret.Add(new PropertyValuePair("SelectionBoxTemplate", ownerCoreRadComboBox.SelectionBoxTemplate));
            ret.Add(new PropertyValuePair("EmptyText", ownerCoreRadComboBox.EmptyText));
            ret.Add(new PropertyValuePair("EmptySelectionBoxTemplate", ownerCoreRadComboBox.EmptySelectionBoxTemplate));
            ret.Add(new PropertyValuePair("SelectionBoxItemTemplate", ownerCoreRadComboBox.SelectionBoxItemTemplate));
            ret.Add(new PropertyValuePair("StaysOpenOnEdit", ownerCoreRadComboBox.StaysOpenOnEdit));
            ret.Add(new PropertyValuePair("IsMouseWheelEnabled", ownerCoreRadComboBox.IsMouseWheelEnabled));
            ret.Add(new PropertyValuePair("Text", ownerCoreRadComboBox.Text));
            ret.Add(new PropertyValuePair("ClearSelectionButtonVisibility", ownerCoreRadComboBox.ClearSelectionButtonVisibility));
            ret.Add(new PropertyValuePair("ClearSelectionButtonContent", ownerCoreRadComboBox.ClearSelectionButtonContent));
            ret.Add(new PropertyValuePair("SelectAllTextEvent", ownerCoreRadComboBox.SelectAllTextEvent));
            ret.Add(new PropertyValuePair("IsDropDownTabNavigationEnabled", ownerCoreRadComboBox.IsDropDownTabNavigationEnabled));
            ret.Add(new PropertyValuePair("AllowMultipleSelection", ownerCoreRadComboBox.AllowMultipleSelection));
            ret.Add(new PropertyValuePair("MultipleSelectionSeparator", ownerCoreRadComboBox.MultipleSelectionSeparator));
            ret.Add(new PropertyValuePair("MultipleSelectionSeparatorStringFormat", ownerCoreRadComboBox.MultipleSelectionSeparatorStringFormat));
            ret.Add(new PropertyValuePair("MultipleSelectionBoxTemplate", ownerCoreRadComboBox.MultipleSelectionBoxTemplate));

            return ret;
        }
        
        /// <summary>
        /// Gets the RadComboBox's type.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return "RadComboBox";
        }

        /// <summary>
        /// Gets a string that describes the functionality of of the AutomationPeer.
        /// </summary>
        /// <returns>
        /// The string containing the simple help text.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            return "RadComboBox";
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Test)
            {
                var customProperties = this.GetCustomPropertyValuesCore();

                var serializedRes = customProperties.Serialize();

                return serializedRes;
            }
            
            return base.GetItemStatusCore();
        }
        
        private Dictionary<object, RadComboBoxItemAutomationPeer> comboBoxItemPeers = new Dictionary<object, RadComboBoxItemAutomationPeer>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RadComboBoxAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The RadComboBox.</param>
        public RadComboBoxAutomationPeer(RadComboBox owner)
            : base(owner)
        {
        }

        bool IValueProvider.IsReadOnly
        {
            get
            {
                return !this.RadComboBoxOwner.IsEnabled || this.RadComboBoxOwner.IsReadOnly;
            }
        }

        string IValueProvider.Value
        {
            get
            {
                return this.RadComboBoxOwner.Text;
            }
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get
            {
                return !this.RadComboBoxOwner.IsDropDownOpen ? ExpandCollapseState.Collapsed : ExpandCollapseState.Expanded;
            }
        }

        private RadComboBox RadComboBoxOwner
        {
            get
            {
                return this.Owner as RadComboBox;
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
            if (patternInterface == PatternInterface.Value || patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        void IExpandCollapseProvider.Collapse()
        {
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            this.RadComboBoxOwner.IsDropDownOpen = false;
        }

        void IExpandCollapseProvider.Expand()
        {
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            this.RadComboBoxOwner.IsDropDownOpen = true;
        }

        void IValueProvider.SetValue(string val)
        {
            if (val == null)
            {
                throw new ArgumentNullException("val");
            }

            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            this.RadComboBoxOwner.Text = val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseExpandCollapseAutomationEvent(bool oldValue, bool newValue)
        {
            this.RaisePropertyChangedEvent(
                ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty,
                oldValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed,
                newValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseSelectionEvents(SelectionChangedEventArgs e)
        {
            List<AutomationPeer> children = this.GetChildren();

            if (children == null || children.Count == 0)
            {
                this.RaiseAutomationEvent(AutomationEvents.SelectionPatternOnInvalidated);
                return;
            }

            int delta = this.RadComboBoxOwner.IsEditable ? 1 : 0;
            int selectedCountDelta = this.RadComboBoxOwner.SelectedItem == null ? 0 : 1;

            int addedCount = e.AddedItems.Count;
            int removedCount = e.RemovedItems.Count;

            if (selectedCountDelta == 1 && addedCount == 1)
            {
                int selectedIndex = this.RadComboBoxOwner.SelectedIndex + delta;

                if (selectedIndex < children.Count)
                {
                    SelectorItemAutomationPeer peer = children[selectedIndex] as SelectorItemAutomationPeer;
                    if (peer != null)
                    {
                        peer.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementSelected);
                    }
                }
            }
            else
            {
                if (addedCount + removedCount > MaxCountGenerateItemEvents)
                {
                    this.RaiseAutomationEvent(AutomationEvents.SelectionPatternOnInvalidated);
                    return;
                }

                foreach (object item in e.AddedItems)
                {
                    int index = this.RadComboBoxOwner.Items.IndexOf(item);
                    int mapedValue = index + delta;
                    if (index >= 0 && mapedValue < children.Count)
                    {
                        SelectorItemAutomationPeer peer = children[mapedValue] as SelectorItemAutomationPeer;

                        if (peer != null)
                        {
                            peer.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementAddedToSelection);
                        }
                    }
                }

                foreach (object item in e.RemovedItems)
                {
                    int index = this.RadComboBoxOwner.Items.IndexOf(item);
                    int mapedValue = index + delta;
                    if (index >= 0 && mapedValue < children.Count)
                    {
                        SelectorItemAutomationPeer peer = children[mapedValue] as SelectorItemAutomationPeer;

                        if (peer != null)
                        {
                            peer.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates  items' UI automation peers
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>The item's automation peer</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            var ret = new RadComboBoxItemAutomationPeer(item, this);

            if (item != null)
            {
                if (comboBoxItemPeers.ContainsKey(item))
                {
                    comboBoxItemPeers.Remove(item);
                }

                comboBoxItemPeers.Add(item, ret);
            }

            return ret;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>
        /// The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.ComboBox"/> enumeration value.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var childrenCore = base.GetChildrenCore();
            var editableTextBox = this.RadComboBoxOwner.EditableTextBox;
            if (editableTextBox != null)
            {
                var textBoxAutomationPeer = UIElementAutomationPeer.CreatePeerForElement(editableTextBox);
                if (textBoxAutomationPeer == null)
                {
                    return childrenCore;
                }
                if (childrenCore == null)
                {
                    childrenCore = new List<AutomationPeer>();
                }

                childrenCore.Insert(0, textBoxAutomationPeer);
            }

            return childrenCore;
        }

        /// <summary>
        /// Indicates whether the element is a control element. 
        /// </summary>
        /// <returns>
        /// whether the element is a control element.
        /// </returns>
        protected override bool IsControlElementCore()
        {
            return true;
        }

        public bool CanSelectMultiple
        {
            get
            {
                return this.RadComboBoxOwner != null && this.RadComboBoxOwner.AllowMultipleSelection;
            }
        }

        public IRawElementProviderSimple[] GetSelection()
        {
            var selectedItems = this.RadComboBoxOwner.SelectedItems;
            List<IRawElementProviderSimple> peers = new List<IRawElementProviderSimple>();

            RadComboBoxItemAutomationPeer boxItem;
            foreach (object item in selectedItems)
            {
                boxItem = null;
                if (this.comboBoxItemPeers.TryGetValue(item, out boxItem))
                {
                    peers.Add(this.ProviderFromPeer(boxItem));
                }
                else
                {
                    peers.Add(this.ProviderFromPeer(this.CreateItemAutomationPeer(item)));
                }
            }

            return peers.ToArray();
        }
    }
}
#endif
