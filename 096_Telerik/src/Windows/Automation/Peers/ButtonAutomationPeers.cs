namespace Telerik.Windows.Automation.Peers
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes <see cref="RadToggleButton"/> types to UI Automation.
    /// </summary>
    public class RadToggleButtonAutomationPeer : ToggleButtonAutomationPeer
    {
        public RadToggleButtonAutomationPeer(RadToggleButton owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The properties the button reports in its item status.
        /// </summary>
        protected List<PropertyValuePair> GetProperties()
        {
            var properties = ((System.Windows.Controls.Control)this.Owner).ListControlProperties();
            properties.Add(new PropertyValuePair("IsChecked", ((RadToggleButton)this.Owner).IsChecked));
            return properties;
        }

        protected override string GetClassNameCore()
        {
            return "RadToggleButton";
        }
    }

    /// <summary>
    /// Exposes <see cref="RadRadioButton"/> types to UI Automation.
    /// </summary>
    public class RadRadioButtonAutomationPeer : RadioButtonAutomationPeer
    {
        public RadRadioButtonAutomationPeer(RadRadioButton owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The properties the button reports in its item status.
        /// </summary>
        protected List<PropertyValuePair> GetProperties()
        {
            var properties = ((System.Windows.Controls.Control)this.Owner).ListControlProperties();
            properties.Add(new PropertyValuePair("IsChecked", ((RadRadioButton)this.Owner).IsChecked));
            return properties;
        }

        protected override string GetClassNameCore()
        {
            return "RadRadioButton";
        }
    }

    /// <summary>
    /// Exposes <see cref="RadDropDownButton"/> types to UI Automation: invoking or expanding opens the drop-down.
    /// </summary>
    public class RadDropDownButtonAutomationPeer : RadButtonAutomationPeer, IExpandCollapseProvider
    {
        public RadDropDownButtonAutomationPeer(RadDropDownButton owner)
            : base(owner)
        {
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get { return ((RadDropDownButton)this.Owner).IsOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.ExpandCollapse ? this : base.GetPattern(patternInterface);
        }

        void IExpandCollapseProvider.Expand()
        {
            ((RadDropDownButton)this.Owner).IsOpen = true;
        }

        void IExpandCollapseProvider.Collapse()
        {
            ((RadDropDownButton)this.Owner).IsOpen = false;
        }

        /// <summary>
        /// The properties the button reports in its item status.
        /// </summary>
        protected List<PropertyValuePair> GetProperties()
        {
            var properties = ((System.Windows.Controls.Control)this.Owner).ListControlProperties();
            properties.Add(new PropertyValuePair("IsOpen", ((RadDropDownButton)this.Owner).IsOpen));
            return properties;
        }

        protected override string GetClassNameCore()
        {
            return "RadDropDownButton";
        }
    }

    /// <summary>
    /// Exposes <see cref="RadSplitButton"/> types to UI Automation: invoking clicks the button part, expanding
    /// opens the drop-down.
    /// </summary>
    public class RadSplitButtonAutomationPeer : RadButtonAutomationPeer, IExpandCollapseProvider
    {
        public RadSplitButtonAutomationPeer(RadSplitButton owner)
            : base(owner)
        {
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get { return ((RadSplitButton)this.Owner).IsOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.ExpandCollapse ? this : base.GetPattern(patternInterface);
        }

        void IExpandCollapseProvider.Expand()
        {
            ((RadSplitButton)this.Owner).IsOpen = true;
        }

        void IExpandCollapseProvider.Collapse()
        {
            ((RadSplitButton)this.Owner).IsOpen = false;
        }

        /// <summary>
        /// The properties the button reports in its item status.
        /// </summary>
        protected List<PropertyValuePair> GetProperties()
        {
            var properties = ((System.Windows.Controls.Control)this.Owner).ListControlProperties();
            properties.Add(new PropertyValuePair("IsOpen", ((RadSplitButton)this.Owner).IsOpen));
            return properties;
        }

        protected override string GetClassNameCore()
        {
            return "RadSplitButton";
        }
    }
}
