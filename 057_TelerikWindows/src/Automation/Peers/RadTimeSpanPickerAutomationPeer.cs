namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes RadTimeSpanPicker types to UI Automation.
    /// </summary>
    public class RadTimeSpanPickerAutomationPeer : FrameworkElementAutomationPeer, IValueProvider, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadTimeSpanPickerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The element to be associated with the peer.</param>
        public RadTimeSpanPickerAutomationPeer(RadTimeSpanPicker owner)
            : base(owner)
        {
        }

        #region IValueProvider

        /// <summary>
        /// Gets a value that indicates whether the value of this <see cref="RadTimeSpanPickerAutomationPeer" /> is read-only.
        /// </summary>
        /// <value><c>true</c> if this <see cref="RadTimeSpanPickerAutomationPeer" /> is read-only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get
            {
                // Always read-only, so SetValue always throws and automation can never write the
                // value.
                return true;
            }
        }

        /// <summary>
        /// Gets the value of the element.
        /// </summary>
        public string Value
        {
            get
            {
                TimeSpan? val = this.RadTimeSpanPickerOwner.Value;

                if (val.HasValue)
                {
                    // Uses the picker's StringFormat, so the text automation reads matches the
                    // custom format.
                    return this.RadTimeSpanPickerOwner.Value.Value.ToString(this.RadTimeSpanPickerOwner.StringFormat);
                }

                // Null, not an empty string, is reported when no value is set.
                return null;
            }
        }
        #endregion

        #region IExpandCollapseProvider

        /// <summary>
        /// Gets a <see cref="ExpandCollapseState"/> value that specifies the visibility of a control's child elements.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (this.RadTimeSpanPickerOwner.IsDropDownOpen)
                {
                    return ExpandCollapseState.Expanded;
                }

                return ExpandCollapseState.Collapsed;
            }
        }

        #endregion // IExpandCollapseProvider

        private RadTimeSpanPicker RadTimeSpanPickerOwner
        {
            get { return (RadTimeSpanPicker)this.Owner; }
        }

        /// <summary>
        /// Gets the object that supports the specified control pattern of the element that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <param name="patternInterface">The pattern type to retrieve.</param>
        /// <returns>
        /// An object that supports the pattern interface of the control type associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />, or null if the pattern interface is not supported.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value || patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        #region IValueProvider methods

        /// <summary>
        /// Sets the value of a control.
        /// </summary>
        /// <param name="value">This value will not be used.</param>
        public void SetValue(string value)
        {
            if (this.IsReadOnly)
            {
                // Throws unconditionally because IsReadOnly is constant true; the argument is
                // never used.
                throw new InvalidOperationException("Read-only TimeSpanPicker");
            }
        }
        #endregion // IValueProvider methods

        #region IExpandCollapseProvider methods

        /// <summary>
        /// Collapses the control.
        /// </summary>
        public void Collapse()
        {
            // Collapse and Expand just set IsDropDownOpen, so ExpandCollapseState follows them
            // directly.
            this.RadTimeSpanPickerOwner.IsDropDownOpen = false;
        }

        /// <summary>
        /// Displays all child nodes, controls, or content of the control.
        /// </summary>
        public void Expand()
        {
            this.RadTimeSpanPickerOwner.IsDropDownOpen = true;
        }
        #endregion // IExpandCollapseProvider methods

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the collection of child elements of the RadTimeSpanPicker.
        /// Called by GetChildren and TryGetChildrenCore.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Base children come first, then component peers, then button peers; this order is
            // what automation clients see.
            List<AutomationPeer> automationPeers = new List<AutomationPeer>();

            List<AutomationPeer> basePeers = base.GetChildrenCore();
            if (basePeers != null)
                automationPeers.AddRange(basePeers);


            RadTimeSpanPicker owner = this.RadTimeSpanPickerOwner;

            // The drop-down content may not be a FrameworkElement, for example before it is
            // loaded; then only the base children are returned.
            FrameworkElement element = owner.DropDownButton.DropDownContent as FrameworkElement;

            if (element != null)
            {
                // Only the first ItemsControl in the drop-down is searched for components.
                ItemsControl itemsControl = element.ChildrenOfType<ItemsControl>().FirstOrDefault();

                if (itemsControl != null)
                {
                    IEnumerable<RadTimeSpanPickerComponent> components = itemsControl.Items.OfType<RadTimeSpanPickerComponent>();

                    if (components.Any())
                    {
                        foreach (RadTimeSpanPickerComponent component in components)
                        {
                            // A new peer is created on every call, so peer identity is not kept
                            // between children queries.
                            RadTimeSpanPickerComponentAutomationPeer peer = new RadTimeSpanPickerComponentAutomationPeer(component);
                            if (peer != null)
                                automationPeers.Add(peer);
                        }
                    }
                }

                // Every RadButton inside the drop-down is exposed, not only those in the component
                // list.
                var buttons = element.ChildrenOfType<RadButton>();
                if (buttons != null)
                {
                    foreach (var button in buttons)
                    {
                        RadButtonAutomationPeer peer = new RadButtonAutomationPeer(button);
                        automationPeers.Add(peer);
                    }
                }
            }

            return automationPeers;
        }

        /// <summary>
        /// Gets a string that describes the kind of control that the element associated with the UI Automation peer represents.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "RadTimeSpanPicker";
        }

        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadTimeSpanPicker timePicker = this.RadTimeSpanPickerOwner;

            // ListControlProperties is called on timePicker before the null check below, so that
            // check never protects this call.
            var basePropertyValues = timePicker.ListControlProperties();

            if (timePicker == null)
            {
                return basePropertyValues;
            }

            basePropertyValues.Add(new PropertyValuePair("Value", timePicker.Value));
            basePropertyValues.Add(new PropertyValuePair("TimeSpanWatermarkTemplate", timePicker.TimeSpanWatermarkTemplate));
            basePropertyValues.Add(new PropertyValuePair("TimeSpanWatermarkContent", timePicker.TimeSpanWatermarkContent));
            basePropertyValues.Add(new PropertyValuePair("TextAlignment", timePicker.TextAlignment));
            basePropertyValues.Add(new PropertyValuePair("IsDropDownOpen", timePicker.IsDropDownOpen));
            basePropertyValues.Add(new PropertyValuePair("MaxDropDownHeight", timePicker.MaxDropDownHeight));
            basePropertyValues.Add(new PropertyValuePair("DropDownWidth", timePicker.DropDownWidth));
            // Stored under the key "TextSearchMode" but holds GenerateDefaultComponents; clients
            // reading this key get that value.
            basePropertyValues.Add(new PropertyValuePair("TextSearchMode", timePicker.GenerateDefaultComponents));
            basePropertyValues.Add(new PropertyValuePair("StringFormat", timePicker.StringFormat));
            basePropertyValues.Add(new PropertyValuePair("TimeSpanText", timePicker.TimeSpanText));

            return basePropertyValues;
        }

        /// <summary>
        /// Gets a string that identifies the class of this instance.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return "RadTimeSpanPicker";
        }

        /// <summary>
        /// Gets a string that identifies the HelpText of this instance.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "RadTimeSpanPicker";
        }

        /// <summary>
        /// Gets a string that is used to pass current custom dependency property values.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            // Custom property values are serialized into ItemStatus only in Advanced automation
            // mode; otherwise the base status is returned.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced)
            {
                IList<PropertyValuePair> customPropertyValues = this.GetCustomPropertyValuesCore();
                string customPropertyValuesString = customPropertyValues.Serialize();
                return customPropertyValuesString;
            }
            else
            {
                return base.GetItemStatusCore();
            }
        }
    }
}
