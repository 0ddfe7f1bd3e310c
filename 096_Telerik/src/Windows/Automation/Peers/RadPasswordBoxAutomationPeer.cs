namespace Telerik.Windows.Automation.Peers
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes <see cref="RadPasswordBox"/> types to UI Automation.
    /// </summary>
    public class RadPasswordBoxAutomationPeer : RadWatermarkTextBoxAutomationPeer, IToggleProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadPasswordBoxAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadPasswordBox"/> instance.</param>
        public RadPasswordBoxAutomationPeer(RadPasswordBox owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the toggle state which indicates whether the password is visible.
        /// </summary>
        public ToggleState ToggleState
        {
            get
            {
                // Maps visibility to Off or On only. Indeterminate is never reported.
                if (!this.PasswordBoxOwner.IsPasswordVisible)
                {
                    return ToggleState.Off;
                }

                return ToggleState.On;
            }
        }

        /// <summary>
        /// Gets the owner of the current instance of <see cref="RadPasswordBoxAutomationPeer"/>.
        /// </summary>
        internal RadPasswordBox PasswordBoxOwner => (RadPasswordBox)this.Owner;

        /// <summary>
        /// Toggles the current state of the <see cref="RadPasswordBox"/> control.
        /// </summary>
        public void Toggle()
        {
            // Each call flips the current visibility, so two calls restore the original state.
            this.PasswordBoxOwner.IsPasswordVisible = !this.PasswordBoxOwner.IsPasswordVisible;
        }

        /// <summary>
        /// Gets the control pattern that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the control pattern.</param>
        /// <returns>Returns an object that supports the pattern represented by the <paramref name="patternInterface"/> 
        /// parameter, if patternInterface is Toggle enum; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Toggle is checked first. All other requests, Value included, go to the base peer, so
            // this peer exposes both patterns.
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Notifies the underlying <see cref="RadPasswordBox"/> element to change its value to the one specified.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public override void SetValue(string value)
        {
            // Disabled and read-only are tested together and both throw
            // ElementNotEnabledException. This override writes to Password instead of Text and has
            // no null check of its own.
            if (!this.IsEnabled() || this.IsReadOnly)
            {
                throw new ElementNotEnabledException();
            }

            this.PasswordBoxOwner.Password = value;
        }

        /// <summary>
        /// Gets a value indicating whether this UI Automation peer represents a control that 
        /// is a password box.
        /// </summary>
        /// <returns>Returns whether the element is a password.</returns>
        protected override bool IsPasswordCore()
        {
            // Marks the element as a password field for automation clients, even though it derives
            // from the watermark peer.
            return true;
        }

        /// <summary>
        /// Gets a string that describes the custom control that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>Returns "rad password box" text.</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "rad password box";
        }

        internal override IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // The base list is built first, so the password entries follow the watermark entries
            // in the serialized string.
            var toReturn = base.GetCustomPropertyValuesCore();

            var passwordBox = this.PasswordBoxOwner;

            if (passwordBox == null)
            {
                return toReturn;
            }

            toReturn.Add(new PropertyValuePair(nameof(passwordBox.ShowPasswordButtonContent), passwordBox.ShowPasswordButtonContent));
            toReturn.Add(new PropertyValuePair(nameof(passwordBox.ShowPasswordButtonContentTemplate), passwordBox.ShowPasswordButtonContentTemplate));
            toReturn.Add(new PropertyValuePair(nameof(passwordBox.ShowPasswordButtonVisibility), passwordBox.ShowPasswordButtonVisibility));
            toReturn.Add(new PropertyValuePair(nameof(passwordBox.IsPasswordVisible), passwordBox.IsPasswordVisible));
            toReturn.Add(new PropertyValuePair(nameof(passwordBox.PasswordChar), passwordBox.PasswordChar));

            return toReturn;
        }

        /// <summary>
        /// Gets a name that is associated with the <see cref="RadPasswordBoxAutomationPeer"/> instance.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return nameof(RadPasswordBox);
        }

        /// <summary>
        /// Gets the help text, which is the name of the RadPasswordBox type.
        /// </summary>
        /// <returns>Returns the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return nameof(RadPasswordBox);
        }
    }
}
