namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes <see cref="RadWatermarkTextBox"/> types to UI automation.
    /// </summary>
    public class RadWatermarkTextBoxAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadWatermarkTextBoxAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadWatermarkTextBox"/> instance.</param>
        public RadWatermarkTextBoxAutomationPeer(RadWatermarkTextBox owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets a System.String that represents the value of the element 
        /// that is associated with this System.Windows.Automation.Peers.AutomationPeer.
        /// </summary>
        public string Value
        {
            get
            {
                // Returns the typed text, falls back to the watermark content's ToString() when
                // Text is null or empty, and returns an empty string when both are missing, so the
                // result is never null.
                string content = string.Empty;

                if (!string.IsNullOrEmpty(this.WatermarkTextBoxOwner.Text))
                {
                    content = this.WatermarkTextBoxOwner.Text;
                }
                else if (this.WatermarkTextBoxOwner.WatermarkContent != null)
                {
                    content = this.WatermarkTextBoxOwner.WatermarkContent.ToString();
                }

                return content;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the value of 
        /// the element is read-only.
        /// </summary>
        public bool IsReadOnly => this.WatermarkTextBoxOwner.IsReadOnly;

        /// <summary>
        /// Gets the owner of the current instance of <see cref="RadWatermarkTextBoxAutomationPeer"/>.
        /// </summary>
        internal RadWatermarkTextBox WatermarkTextBoxOwner => (RadWatermarkTextBox)this.Owner;

        /// <summary>
        /// Raises the ValuePattern value-changed event so automation clients see the new value.
        /// Callers supply both the old and the new string.
        /// </summary>
        internal void RaiseValueChangeAutomationEvent(string oldValue, string newValue)
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, oldValue, newValue);
        }

        /// <summary>
        /// Notifies the underlying UI framework element to change its value to the one specified.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public virtual void SetValue(string value)
        {
            // The enabled and read-only checks come before the null check. A null value sent to a
            // disabled or read-only box therefore raises ElementNotEnabledException, not
            // ArgumentNullException.
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            // A read-only box reports the same ElementNotEnabledException as a disabled one, so
            // clients cannot tell the two cases apart by exception type.
            if (this.WatermarkTextBoxOwner.IsReadOnly)
            {
                throw new ElementNotEnabledException();
            }

            // Only null is rejected. An empty string is accepted and clears the text.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            this.WatermarkTextBoxOwner.Text = value;
        }

        /// <summary>
        /// Gets the control pattern that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the control pattern.</param>
        /// <returns>Returns an object that supports the pattern represented by the <paramref name="patternInterface"/> 
        /// parameter, if patternInterface is Value; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only the Value pattern is answered here. Any other request goes to the base peer,
            // and the password peer checks Toggle before reaching this method.
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI automation peer.
        /// </summary>
        /// <returns>Returns <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Edit"/>.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }

        /// <summary>
        /// Gets a string that describes the custom control that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>Returns "rad watermark textbox" text.</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "rad watermark textbox";
        }

        /// <summary>
        /// Builds the property list used in Advanced automation mode. The six watermark entries
        /// follow the shared control properties in a fixed order, and the password peer overrides
        /// this method to append its own entries after them.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var watermarkTextBox = this.WatermarkTextBoxOwner;
            var toReturn = watermarkTextBox.ListControlProperties();

            if (watermarkTextBox == null)
            {
                return toReturn;
            }

            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.WatermarkTemplate), watermarkTextBox.WatermarkTemplate));
            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.WatermarkContent), watermarkTextBox.WatermarkContent));
            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.CurrentText), watermarkTextBox.CurrentText));
            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.SelectionOnFocus), watermarkTextBox.SelectionOnFocus));
            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.WatermarkBehavior), watermarkTextBox.WatermarkBehavior));
            toReturn.Add(new PropertyValuePair(nameof(watermarkTextBox.IsWatermarkVisible), watermarkTextBox.IsWatermarkVisible));

            return toReturn;
        }

        /// <summary>
        /// Gets a name that is associated with the <see cref="RadWatermarkTextBoxAutomationPeer"/> instance.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return nameof(RadWatermarkTextBox);
        }

        /// <summary>
        /// Gets the help text, which is the name of the RadWatermarkTextBox type.
        /// </summary>
        /// <returns>Returns the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return nameof(RadWatermarkTextBox);
        }

        /// <summary>
        /// Gets an object that represents the custom data properties associated with this <see cref="RadWatermarkTextBoxAutomationPeer"/>.
        /// </summary>
        /// <returns>Returns a string that contains the custom data properties and their values separated by ';' character.</returns>
        /// <remarks>
        /// Clients use this property to gain access to the serialized list of properties and their values.
        /// </remarks>
        protected override string GetItemStatusCore()
        {
            // The serialized custom property list is returned only in Advanced mode. In any other
            // mode the base item status is used.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced)
            {
                var toReturn = this.GetCustomPropertyValuesCore();
                var serializedResult = toReturn.Serialize();

                return serializedResult;
            }

            return base.GetItemStatusCore();
        }
    }
}
