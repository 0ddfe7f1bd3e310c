namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Class to access the Telerik WPF RadButton control.
    /// </summary>
    public class RadButton : Button, IRadButton
    {
        public RadButton()
        {
        }
    }

    /// <summary>
    /// Class to access the Telerik WPF RadToggleButton control.
    /// </summary>
    public class RadToggleButton : ToggleButton, IRadToggleButton
    {
        public RadToggleButton()
        {
        }
    }

    /// <summary>
    /// Class to access the Telerik WPF RadRadioButton control.
    /// </summary>
    public class RadRadioButton : RadioButton, IRadRadioButton
    {
        public RadRadioButton()
        {
        }
    }

    /// <summary>
    /// Class to access the Telerik WPF RadDropDownButton control: a button that opens a popup with
    /// its drop down content.
    /// </summary>
    public class RadDropDownButton : RadButton, IRadDropDownButton
    {
        private static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
        private static AutomationProperty closeOnEscapeProperty = new AutomationProperty("CloseOnEscape", typeof(bool));
        private static AutomationProperty dropDownIndicatorVisibilityProperty = new AutomationProperty("DropDownIndicatorVisibility", typeof(Visibility));
        private static AutomationProperty dropDownButtonPositionProperty = new AutomationProperty("DropDownButtonPosition", typeof(DropDownButtonPosition));

        public RadDropDownButton()
        {
        }

        public bool IsPopupOpen
        {
            get { return this.IsOpen; }
        }

        /// <summary>
        /// Gets whether the drop down is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)this.GetProperty(isOpenProperty); }
        }

        /// <summary>
        /// Gets where the drop down indicator stands.
        /// </summary>
        public DropDownButtonPosition DropDownButtonPosition
        {
            get { return (DropDownButtonPosition)this.GetProperty(dropDownButtonPositionProperty); }
        }

        public bool CloseOnEscape
        {
            get { return (bool)this.GetProperty(closeOnEscapeProperty); }
            set { this.SetProperty(closeOnEscapeProperty, value); }
        }

        public Visibility DropDownIndicatorVisibility
        {
            get { return (Visibility)this.GetProperty(dropDownIndicatorVisibilityProperty); }
        }

        public ArtOfTest.WebAii.Controls.Xaml.IPopup DropDownPopupElement
        {
            get { return this.Find.AllByType<Popup>().FirstOrDefault(); }
        }

        public void Toggle()
        {
            // A real user click, so the button opens or closes its drop down itself.
            this.User.Click();
        }
    }

    /// <summary>
    /// Class to access the Telerik WPF RadSplitButton control: a main button (ButtonPart) and a
    /// toggle button (DropDownPart) that opens the drop down popup.
    /// </summary>
    public class RadSplitButton : ContentControl, IRadSplitButton
    {
        private static AutomationProperty isCheckedProperty = new AutomationProperty("IsChecked", typeof(bool));
        private static AutomationProperty isToggleProperty = new AutomationProperty("IsToggle", typeof(bool));
        private static AutomationProperty closeOnEscapeProperty = new AutomationProperty("CloseOnEscape", typeof(bool));
        private static AutomationProperty dropDownWidthProperty = new AutomationProperty("DropDownWidth", typeof(double));
        private static AutomationProperty dropDownHeightProperty = new AutomationProperty("DropDownHeight", typeof(double));
        private static AutomationProperty dropDownButtonPositionProperty = new AutomationProperty("DropDownButtonPosition", typeof(DropDownButtonPosition));

        public RadSplitButton()
        {
        }

        public bool IsChecked
        {
            get { return (bool)this.GetProperty(isCheckedProperty); }
            set { this.SetProperty(isCheckedProperty, value); }
        }

        public bool IsToggle
        {
            get { return (bool)this.GetProperty(isToggleProperty); }
            set { this.SetProperty(isToggleProperty, value); }
        }

        public bool CloseOnEscape
        {
            get { return (bool)this.GetProperty(closeOnEscapeProperty); }
            set { this.SetProperty(closeOnEscapeProperty, value); }
        }

        public double DropDownWidth
        {
            get { return (double)this.GetProperty(dropDownWidthProperty); }
            set { this.SetProperty(dropDownWidthProperty, value); }
        }

        public double DropDownHeight
        {
            get { return (double)this.GetProperty(dropDownHeightProperty); }
            set { this.SetProperty(dropDownHeightProperty, value); }
        }

        /// <summary>
        /// Gets where the drop down part stands.
        /// </summary>
        public DropDownButtonPosition DropDownButtonPosition
        {
            get { return (DropDownButtonPosition)this.GetProperty(dropDownButtonPositionProperty); }
        }

        public IRadButton ButtonElement
        {
            get { return this.Find.ByName<RadButton>("ButtonPart"); }
        }

        public IRadToggleButton DropDownElement
        {
            get { return this.Find.ByName<RadToggleButton>("DropDownPart"); }
        }

        public ArtOfTest.WebAii.Controls.Xaml.IPopup DropDownPopupElement
        {
            get { return this.Find.AllByType<Popup>().FirstOrDefault(); }
        }

        public FrameworkElement DropDownIndicatorElement
        {
            get { return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByType("Path"); }
        }

        public void ToggleDropDown()
        {
            // The drop down part is clicked as a user would.
            this.Find.ByName("DropDownPart").User.Click();
        }
    }
}
