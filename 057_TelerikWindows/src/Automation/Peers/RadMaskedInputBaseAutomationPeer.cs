using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes RadMaskedInputBase types to UI Automation.
    /// </summary>
    public class RadMaskedInputBaseAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadMaskedInputBaseAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public RadMaskedInputBaseAutomationPeer(RadMaskedInputBase owner)
            : base(owner)
        {
        }

        string IValueProvider.Value
        {
            get
            {
                // This reads the bindable value property, not the typed Value, so one getter
                // serves every input type. A null value is reported as an empty string.
                object value = OwnerCasted.GetValue(OwnerCasted.BindableValueProperty);
                return value != null ? value.ToString() : string.Empty;
            }
        }

        bool IValueProvider.IsReadOnly
        {
            get
            {
                return OwnerCasted.IsReadOnly;
            }
        }

        private RadMaskedInputBase OwnerCasted
        {
            get
            {
                // This is null when the owner is not a RadMaskedInputBase. Only GetItemStatusCore
                // guards against that case.
                return this.Owner as RadMaskedInputBase;
            }
        }

        /// <summary>
        /// Gets the control pattern that is associated with the specified <see cref="T:System.Windows.Automation.Peers.PatternInterface" />.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="T:System.Windows.Automation.Peers.PatternInterface" /> enumeration.</param>
        /// <returns>The object that implements the pattern interface, or null if the specified pattern interface is not implemented by this peer.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
            {
                // Only the Value pattern is exposed. Every other pattern request returns null
                // instead of deferring to the base peer.
                return this;
            }
            return null;
        }

        /// <summary>    
        /// Sets the value to the UI Automation provider's element.  
        ///</summary>
        /// <param name="value">The value to set.</param>
        void IValueProvider.SetValue(string value)
        {
            // SetValue matches the exact runtime type, so a subclass of any of the four inputs
            // falls through every branch and the call does nothing.
            Type type = this.OwnerCasted.GetType();

            if (type == typeof(RadMaskedNumericInput))
            {
                double doubleVal = 0.0;
                // Text that fails to parse is ignored silently: the value stays as it was and no
                // exception reaches the automation client. Parsing uses the current culture.
                if (double.TryParse(value, out doubleVal))
                {
                    (this.OwnerCasted as RadMaskedNumericInput).Value = doubleVal;
                }
            }
            else if (type == typeof(RadMaskedCurrencyInput))
            {
                decimal decimalVal = 0;
                if (decimal.TryParse(value, out decimalVal))
                {
                    (this.OwnerCasted as RadMaskedCurrencyInput).Value = decimalVal;
                }
            }
            else if (type == typeof(RadMaskedDateTimeInput))
            {
                // The DateTime.Now start value is never used, because TryParse always overwrites
                // it. When parsing fails the owner is not assigned at all.
                DateTime dateTime = DateTime.Now;
                if (DateTime.TryParse(value, out dateTime))
                {
                    (this.OwnerCasted as RadMaskedDateTimeInput).Value = dateTime;
                }
            }
            else if (type == typeof(RadMaskedTextInput))
            {
                (this.OwnerCasted as RadMaskedTextInput).Value = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is implemented to get the class name of the element that's associated with the UI Automation peer.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            return GetNameString();
        }

        /// <summary>
        /// When overridden in a derived class, is implemented to get the name of the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>
        /// The name.
        /// </returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();

            // Both null and empty base names come back as an empty string, so clients never
            // receive null.
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> children = base.GetChildrenCore();

            return children;
        }

        protected override string GetHelpTextCore()
        {
            return GetNameString();
        }

        /// <summary>
        /// Gets the text that describes the item that is represented by the UI Automation peer.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            // Settings are reported only in advanced or test mode. Outside them, and when the owner is not a
            // masked input, the base item status is returned.
            if ((AutomationManager.AutomationMode == AutomationMode.Advanced || AutomationManager.AutomationMode == AutomationMode.Test) && this.OwnerCasted != null)
            {
                List<PropertyValuePair> pairs = this.OwnerCasted.ListControlProperties();
                // These pairs are appended after the owner's own property list, so they end up
                // after the owner's entries in the serialized string.
                pairs.Add(new PropertyValuePair("Value", this.GetStringFromValue()));
                pairs.Add(new PropertyValuePair("Mask", this.OwnerCasted.Mask));
                pairs.Add(new PropertyValuePair("Text", this.OwnerCasted.Text));
                pairs.Add(new PropertyValuePair("TextMode", this.OwnerCasted.TextMode.ToString()));
                pairs.Add(new PropertyValuePair("InputBehavior", this.OwnerCasted.InputBehavior.ToString()));
                pairs.Add(new PropertyValuePair("SelectionStart", this.OwnerCasted.SelectionStart));
                pairs.Add(new PropertyValuePair("SelectionLength", this.OwnerCasted.SelectionLength));
                pairs.Add(new PropertyValuePair("Placeholder", this.OwnerCasted.Placeholder.ToString()));
                pairs.Add(new PropertyValuePair("FormatString", this.OwnerCasted.FormatString));
                pairs.Add(new PropertyValuePair("EmptyContent", this.OwnerCasted.EmptyContent));
                pairs.Add(new PropertyValuePair("SelectionOnFocus", this.OwnerCasted.SelectionOnFocus.ToString()));
                pairs.Add(new PropertyValuePair("SectionsNavigationMode", this.OwnerCasted.SectionsNavigationMode.ToString()));

                return pairs.Serialize();
            }

            return base.GetItemStatusCore();
        }

        private string GetStringFromValue()
        {
            string result = string.Empty;

            // Currency is checked before numeric on purpose. Unlike SetValue, these checks use
            // "is", so a derived type matches the first base it passes. Moving the numeric branch
            // first would report a currency input through the numeric branch whenever currency
            // derives from numeric.
            if (this.OwnerCasted is RadMaskedCurrencyInput)
            {
                RadMaskedCurrencyInput currencyInput = this.OwnerCasted as RadMaskedCurrencyInput;
                result = currencyInput.Value.HasValue ? currencyInput.Value.ToString() : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedNumericInput)
            {
                RadMaskedNumericInput numericInput = this.OwnerCasted as RadMaskedNumericInput;
                result = numericInput.Value.HasValue ? numericInput.Value.ToString() : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedTextInput)
            {
                RadMaskedTextInput textInput = this.OwnerCasted as RadMaskedTextInput;
                // A null or empty text value is reported as an empty string.
                result = !string.IsNullOrEmpty(textInput.Value) ? textInput.Value : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedDateTimeInput)
            {
                RadMaskedDateTimeInput dateTimeInput = this.OwnerCasted as RadMaskedDateTimeInput;
                result = dateTimeInput.Value.HasValue ? dateTimeInput.Value.ToString() : string.Empty;
            }


            return result;
        }

        private string GetNameString()
        {
            // The order matches GetStringFromValue so both pick the same branch for a given owner.
            // An owner matching none of the four types gets an empty class name and empty help
            // text.
            if (this.OwnerCasted is RadMaskedCurrencyInput)
            {
                return typeof(RadMaskedCurrencyInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedNumericInput)
            {
                return typeof(RadMaskedNumericInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedTextInput)
            {
                return typeof(RadMaskedTextInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedDateTimeInput)
            {
                return typeof(RadMaskedDateTimeInput).Name;
            }
            return string.Empty;
        }
    }
}
