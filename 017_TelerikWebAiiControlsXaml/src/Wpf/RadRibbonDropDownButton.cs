namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonDropDownButton
    /// </summary>	
    public class RadRibbonDropDownButton : RadDropDownButton, IRadRibbonDropDownButton {
        /// <summary>
        /// Constructs a RadRibbonDropDownButton wrapper by passing its reference
        /// </summary>
        public RadRibbonDropDownButton()
        { }
    }
}
