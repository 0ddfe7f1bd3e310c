using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonRadioButton.
    /// </summary>  
    public class RadRibbonRadioButton : RadRadioButton, IRadRibbonRadioButton
    {
        /// <summary>
        /// Reads and writes the control's IsAutoSize value as a bool through automation.
        /// </summary>
        private static readonly AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));
        /// <summary>
        /// Constructs a RadRibbonRadioButton wrapper by passing its reference
        /// </summary>
        public RadRibbonRadioButton()
        { }

        /// <summary>
        /// Gets or sets if RadRibbonRadioButton is IsAutoSize
        /// </summary>
        public bool IsAutoSize
        {
            // The cast to bool throws if the returned value is null or not a bool.
            get { return (bool)GetProperty(isAutoSizeProperty); }
            set { SetProperty(isAutoSizeProperty, value); }
        }

        /// <summary>
        /// Gets the text on the first row of RadRibbonRadioButton
        /// </summary>
        public string Text1
        {
            get
            {
                // Uses the same template name as the other ribbon buttons, so all of them share
                // this text lookup.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow1");
            }
        }

        /// <summary>
        /// Gets the text on the second row of RadRibbonRadioButton
        /// </summary>
        public string Text2
        {
            get
            {
                // Second text row, read the same way as Text1.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow2");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the first row wrapped in 'RadRibbonRadioButton'
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use Text1 instead.")]
        public TextBlock TextBlock1
        {
            get
            {
                // The obsolete TextBlock properties search by the same names as the text helpers.
                return Find.ByName<TextBlock>("textRow1");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the second row wrapped in 'RadRibbonRadioButton'
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use Text1 instead.")]
        public TextBlock TextBlock2
        {
            get
            {
                // The deprecation message points to Text1, but this property reads the second row.
                return Find.ByName<TextBlock>("textRow2");
            }
        }

        /// <summary>
        /// Gets the Image of RadRibbonRadioButton
        /// </summary>
        public Image Image
        {
            get
            {
                // Null if the template has no element named Image.
                return Find.ByName<Image>("Image");
            }
        }
    }
}
